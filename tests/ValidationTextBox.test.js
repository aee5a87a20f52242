// Runs the control's client script in vm against a minimal input and document.
const test = require("node:test");
const assert = require("node:assert");
const fs = require("fs");
const vm = require("vm");

const script = fs.readFileSync(__dirname + "/../src/GARVOLIX/Controls/Validations/ValidationTextBox/ValidationTextBox.js", "utf8");

function load(attributes, value, event) {
    const counter = { innerHTML: "" };
    const box = {
        value, selectionStart: value.length, selectionEnd: value.length,
        getAttribute: name => attributes[name],
        setCustomValidity(message) { this.message = message; },
        reportValidity() {}
    };
    const context = vm.createContext({ document: { getElementById: id => id == "count" ? counter : null }, window: { event } });
    vm.runInContext(script, context);
    return { box, counter, context };
}

test("typing stops at the maximum and the count shows what is left", () => {
    const { box, counter, context } = load({ maxsizecount: "3", controltocount: "count" }, "abc");
    assert.strictEqual(context.CheckMax(box, {}), false);
    box.selectionStart = 1;
    assert.strictEqual(context.CheckMax(box, {}), true);
    box.value = "abcde";
    context.LimitInput(box);
    assert.strictEqual(box.value, "abc");
    assert.strictEqual(String(counter.innerHTML), "0");
});

test("a paste is cut to fit at the caret", () => {
    let prevented = false;
    const event = { clipboardData: { getData: () => "bcXYZ" }, preventDefault: () => { prevented = true; } };
    const { box, counter, context } = load({ maxsizecount: "4", controltocount: "count" }, "ad", event);
    box.selectionStart = box.selectionEnd = 1;
    context.doPaste(box);
    assert.ok(prevented);
    assert.strictEqual(box.value, "abcd");
    assert.strictEqual(box.selectionStart, 3);
    assert.strictEqual(String(counter.innerHTML), "0");
});

test("a blank required box gets the message, a filled or not-required one does not", () => {
    const { box, context } = load({ isrequired: "true", errormessage: "name needed" }, "  ");
    assert.strictEqual(context.Validate(box), false);
    assert.strictEqual(box.message, "name needed");
    box.value = "x";
    assert.strictEqual(context.Validate(box), true);
    assert.strictEqual(box.message, "");
    const other = load({ isrequired: "false", errormessage: "name needed" }, "");
    assert.strictEqual(other.context.Validate(other.box), true);
});
