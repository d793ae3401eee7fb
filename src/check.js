// When a field is left, asks the site about it and says the answer in the element field + "Answer".
function ask(field, url, say) {
    document.getElementById(field).onblur = function () {
        fetch(url + encodeURIComponent(this.value)).then(r => r.json()).then(answer => document.getElementById(field + "Answer").textContent = say(answer));
    };
}
