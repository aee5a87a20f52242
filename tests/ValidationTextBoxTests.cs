/*
 * Tests the ValidationTextBox control by hosting it in a small in-memory page and running full
 * request lifecycles against it. The tests check the rendered HTML, view-state round trips,
 * server-side validation and the designer action list. Run builds a fresh TestPage, sets the text
 * and the client-script flag, then processes a fake request. Passing a previous page's saved State
 * makes the request a postback, so that state is restored.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARVOLIX.Controls.Validations.ValidationTextBox;
using Xunit;

public class ValidationTextBoxTests
{
    const string Script = "GARVOLIX.Controls.Validations.ValidationTextBox.ValidationTextBox.js";

    /// <summary>
    /// Part is a naming container, so its children's IDs get its prefix, which is why
    /// ControlToCount renders as "part_count".
    /// </summary>
    class Part : Control, INamingContainer { }

    class TestPage : Page
    {
        public readonly ValidationTextBox Box = new ValidationTextBox { ID = "box", ErrorMessage = "Name Needed", ControlToCount = "count" };
        public readonly StringWriter Output = new StringWriter();
        /// <summary>
        /// Holds the page state saved by one request so a later request can load it, standing in
        /// for the hidden form field.
        /// </summary>
        public object State;

        protected override void OnInit(EventArgs e)
        {
            var part = new Part { ID = "part" };
            Controls.Add(part);
            part.Controls.Add(Box);
            part.Controls.Add(new Label { ID = "count" });
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            RegisterViewStateHandler();
            // MaxSizeCount is set only on the first request, so on a postback any value must come
            // back from view state.
            if (!IsPostBack) Box.MaxSizeCount = 5;
            base.OnLoad(e);
        }

        protected override void SavePageStateToPersistenceMedium(object state) { State = state; }

        protected override object LoadPageStateFromPersistenceMedium() { return State; }

        /// <summary>
        /// Left empty so the box can render without an enclosing server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control) { }
    }

    static TestPage Run(string text, object state = null, bool script = true)
    {
        var page = new TestPage { State = state };
        page.Box.Text = text;
        page.Box.EnableClientScript = script;
        // The third argument is the query string, and a "__VIEWSTATE" key there makes the page
        // treat the request as a postback and call LoadPageStateFromPersistenceMedium.
        page.ProcessRequest(new HttpContext(new HttpRequest("Default.aspx", "http://127.0.0.1/Default.aspx", state == null ? "" : "__VIEWSTATE="), new HttpResponse(page.Output)));
        return page;
    }

    [Fact]
    public void RendersAttributesHandlersAndScript()
    {
        var first = Run("");
        var html = first.Output.ToString();
        // The second run posts back the first run's state and never reassigns MaxSizeCount, so "5"
        // proves it survived in view state.
        Assert.Contains("maxsizecount=\"5\"", Run("", first.State).Output.ToString());
        Assert.DoesNotContain("onkeyup", Run("", script: false).Output.ToString());
        // The expected attribute names and error message are lowercase.
        foreach (var attribute in new[] { "isrequired=\"true\"", "errormessage=\"name needed\"", "controltocount=\"part_count\"", "maxsizecount=\"5\"",
            "onpaste=\"doPaste(this)\"", "onkeypress=\"return CheckMax(this,event);\"", "onkeyup=\"return Validate(this);\"", "onblur=\"LimitInput(this)\"" })
            Assert.Contains(attribute, html);
        var assembly = typeof(ValidationTextBox).Assembly;
        Assert.Contains(Script, assembly.GetManifestResourceNames());
        Assert.Contains(assembly.GetCustomAttributes(typeof(WebResourceAttribute), false), a => ((WebResourceAttribute)a).WebResource == Script);
    }

    [Theory]
    [InlineData(" ", true, false)]
    [InlineData("text", true, true)]
    [InlineData(" ", false, true)]
    public void PageValidationRunsTheBox(string text, bool required, bool valid)
    {
        var page = Run(text);
        // IsRequired is changed after the request, then Validate runs; a single space counts as
        // missing only when required.
        page.Box.IsRequired = required;
        page.Validate();
        Assert.Equal(valid, page.IsValid);
        Assert.Equal(valid, page.Box.IsValid);
    }

    [Fact]
    public void DesignerOffersValidationsActions()
    {
        var designer = (DesignerAttribute)TypeDescriptor.GetAttributes(typeof(ValidationTextBox))[typeof(DesignerAttribute)];
        Assert.Equal(typeof(ValidationTextBoxDesigner).AssemblyQualifiedName, designer.DesignerTypeName);
        var box = new ValidationTextBox();
        var list = new ValidationTextBoxActionList(box);
        var items = list.GetSortedActionItems().Cast<DesignerActionItem>().ToList();
        Assert.Equal(new[] { "Validations", "EnableClientScript", "IsRequired", "ErrorMessage" },
            items.Select(i => i is DesignerActionPropertyItem p ? p.MemberName : i.DisplayName));
        Assert.All(items.Skip(1), i => Assert.Equal("Validations", i.Category));
        // Setting properties through the action list's descriptors must write through to the box
        // itself.
        TypeDescriptor.GetProperties(list)["ErrorMessage"].SetValue(list, "Needed");
        TypeDescriptor.GetProperties(list)["IsRequired"].SetValue(list, false);
        Assert.Equal("Needed", box.ErrorMessage);
        Assert.False(box.IsRequired);
    }
}
