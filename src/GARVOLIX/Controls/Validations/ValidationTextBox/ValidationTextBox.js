// Client handlers of ValidationTextBox: the control renders them on its input, which holds the settings
// in its attributes (isrequired, errormessage, controltocount, maxsizecount).
function vtbMax(box) {
    return parseInt(box.getAttribute("maxsizecount"), 10) || 0;
}

// Writes the characters still free, or with no maximum the characters typed, into the counter.
function vtbCount(box) {
    var id = box.getAttribute("controltocount"), max = vtbMax(box);
    var counter = id && document.getElementById(id);
    if (counter) counter.innerHTML = max > 0 ? max - box.value.length : box.value.length;
}

function CheckMax(box, event) {
    var max = vtbMax(box);
    return !(max > 0 && box.value.length >= max && box.selectionStart == box.selectionEnd);
}

function LimitInput(box) {
    var max = vtbMax(box);
    if (max > 0 && box.value.length > max) box.value = box.value.substring(0, max);
    vtbCount(box);
}

function doBeforePaste(box) {
    LimitInput(box);
}

function doPaste(box) {
    var max = vtbMax(box), e = window.event;
    if (max <= 0) return;
    var start = box.selectionStart, end = box.selectionEnd;
    var text = e.clipboardData.getData("text").substring(0, max - box.value.length + end - start);
    e.preventDefault();
    box.value = box.value.substring(0, start) + text + box.value.substring(end);
    box.selectionStart = box.selectionEnd = start + text.length;
    vtbCount(box);
}

function Validate(box) {
    LimitInput(box);
    var invalid = box.getAttribute("isrequired") == "true" && box.value.trim() == "";
    box.setCustomValidity(invalid ? box.getAttribute("errormessage") : "");
    if (invalid) box.reportValidity();
    return !invalid;
}
