/*
 * Validates a text box on the server and in the browser. Its settings live in view state, and the
 * control joins the page's validators at init, so page validation calls Validate. Pre-render
 * registers an embedded script. Rendering writes the settings out as attributes and, when client
 * script is on, wires DOM events to script functions. On the server, Validate checks only the
 * required rule.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

[assembly: WebResource("GARVOLIX.Controls.Validations.ValidationTextBox.ValidationTextBox.js", "text/javascript")]

namespace GARVOLIX.Controls.Validations.ValidationTextBox
{
    [Designer(typeof(ValidationTextBoxDesigner))]
    [ToolboxData("<{0}:ValidationTextBox runat=server></{0}:ValidationTextBox>")]
    public class ValidationTextBox : TextBox, IValidator
    {
        /// <summary>
        /// The maximum until MaxSizeCount is set; the set value is kept in view state across postbacks.
        /// </summary>
        public int _MaxSizeCount = 0;

        [Category("GARVOLIX")]
        public string ErrorMessage
        {
            get
            {
                // When nothing is set this returns an empty string rather than null, so callers
                // and the rendered attribute never see null.
                if (this.ViewState["ErrorMessage"] == null) return ""; else return this.ViewState["ErrorMessage"].ToString();
            }
            set
            {
                this.ViewState["ErrorMessage"] = value;  
            } 
        }

        [Category("GARVOLIX")]
        public int MaxSizeCount
        {
            get
            {
                // Once a value is set, the view state copy is returned. Until then the public
                // field is returned, and it starts at 0.
                if (this.ViewState["MaxSizeCount"] == null) return _MaxSizeCount; else return (int)this.ViewState["MaxSizeCount"];
            }
            set
            {
                _MaxSizeCount = value;
                this.ViewState["MaxSizeCount"] = value;
            }
        }

        [Category("GARVOLIX")]
        public string ControlToCount
        {
            get
            {
                if (this.ViewState["ControlToCount"] == null)
                    return "";
                else
                {
                    // The stored value is treated as a control ID and turned into its ClientID so
                    // the script can find the element. If FindControl returns null, reading
                    // ClientID throws, and the catch returns the raw stored text instead. An ID
                    // outside this control's naming scope is one case that gets there.
                    try { return this.FindControl(this.ViewState["ControlToCount"].ToString()).ClientID; }
                    catch { return this.ViewState["ControlToCount"].ToString(); }  
                }
            }
            set
            {
                this.ViewState["ControlToCount"] = value;
            }
        }

        public bool EnableClientScript
        {
            get { if (this.ViewState["EnableClientScript"] == null) return true; else return (bool)this.ViewState["EnableClientScript"]; }
            set { this.ViewState["EnableClientScript"] = value; }
        }

        public bool IsValid
        {
            // This defaults to true until Validate or a caller sets it. It is kept in view state
            // so it survives postback.
            get { if (this.ViewState["IsValid"] == null) return true; else return (bool)this.ViewState["IsValid"]; }
            set { this.ViewState["IsValid"] = value; }
        }

        /// <summary>
        /// A required box whose text is empty or only whitespace is invalid.
        /// </summary>
        public void Validate()
        {
            // Whitespace counts as empty: Text "   " trims to "" and fails when IsRequired is
            // true, which is its default. A box that is not required always passes.
            if (IsRequired && Text.Trim() == String.Empty)
            {
                IsValid = false;
            }
            else
            {
                IsValid = true;
            }
        }

        [Category("GARVOLIX")]
        public bool IsRequired
        {
            get { if (this.ViewState["IsRequired"] == null) return true; else return (bool)this.ViewState["IsRequired"]; }
            set { this.ViewState["IsRequired"] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Adding the control to Page.Validators makes Page.Validate call Validate and lets
            // Page.IsValid take this box's IsValid into account.
            Page.Validators.Add(this);
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            // The resource name must match the WebResource attribute on the assembly. The script
            // is emitted only when client script is enabled.
            if (EnableClientScript) this.Page.ClientScript.RegisterClientScriptResource(this.GetType(), "GARVOLIX.Controls.Validations.ValidationTextBox.ValidationTextBox.js");
            
            base.OnPreRender(e);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            // Settings go out as custom attributes for the client script to read. The boolean is
            // written in lowercase, as "true" or "false".
            writer.AddAttribute("isrequired", this.IsRequired.ToString().ToLower());
            writer.AddAttribute("errormessage", this.ErrorMessage.ToLower());
            writer.AddAttribute("controltocount", this.ControlToCount);
            writer.AddAttribute("maxsizecount", this.MaxSizeCount.ToString());
            // The settings attributes above are always written. Returning here leaves out every
            // event handler when client script is off.
            if (!EnableClientScript) return;
            writer.AddAttribute("onload", "alert('sdfsdfdsfdf');");
            writer.AddAttribute("onbeforepaste", "doBeforePaste(this)");
            writer.AddAttribute("onpaste", "doPaste(this)");
            writer.AddAttribute("onmousemove", "LimitInput(this)");
            writer.AddAttribute("onkeypress", "return CheckMax(this,event);");
            writer.AddAttribute("onkeyup", "return Validate(this);");
            writer.AddAttribute("onblur", "LimitInput(this)");
        }
    }
}
