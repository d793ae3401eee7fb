CREATE TABLE watch_data (Id INTEGER NOT NULL, name TEXT, brand TEXT, price INTEGER NOT NULL, size TEXT, color TEXT, description TEXT, pic TEXT, model_number TEXT PRIMARY KEY, quantity INTEGER NOT NULL);
CREATE TABLE userData (Id INTEGER NOT NULL, uname TEXT PRIMARY KEY, fname TEXT, lname TEXT, password TEXT, s_question TEXT, s_answer TEXT, pic TEXT, category TEXT, age INTEGER NOT NULL, email TEXT);
CREATE TABLE transection (Id INTEGER PRIMARY KEY, username TEXT, product_model TEXT, product_price INTEGER NOT NULL, dateTime TEXT, product_quantity INTEGER NOT NULL);
INSERT INTO userData VALUES (1, 'admin', 'Shop', 'Admin', 'admin123', 'First watch?', 'Casio', 'admin.png', 'admin', 30, 'admin@watchstore.local');
