CREATE TABLE watch_data (Id INTEGER, name TEXT, brand TEXT, price INTEGER, size TEXT, color TEXT, description TEXT, pic TEXT, model_number TEXT PRIMARY KEY, quantity INTEGER);
CREATE TABLE userData (Id INTEGER, uname TEXT PRIMARY KEY, fname TEXT, lname TEXT, password TEXT, s_question TEXT, s_answer TEXT, pic TEXT, category TEXT, age INTEGER, email TEXT);
CREATE TABLE transection (Id INTEGER PRIMARY KEY, username TEXT, product_model TEXT, product_price INTEGER, dateTime TEXT, product_quantity INTEGER);
INSERT INTO userData VALUES (1, 'admin', 'Shop', 'Admin', 'ANM7PqnaBiGkjrTeIyCmU91MFn9ZQBD9ehz2CKGmCMFaink6YvohH3kKpbuad3/oyA==', 'First watch?', 'Casio', 'admin.png', 'admin', 30, 'admin@watchstore.local');
