// Asks the site about a field when it is left, and says the answer beside it, in the element field + "Answer".
function ask(field, url, say) {
    document.getElementById(field).onblur = function () {
        fetch(url + encodeURIComponent(this.value)).then(r => r.json()).then(answer => document.getElementById(field + "Answer").textContent = say(answer));
    };
}
