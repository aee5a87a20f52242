/*
 * Backs the smart-tag panel by wrapping the designed ValidationTextBox and exposing three of its
 * properties. GetSortedActionItems lists those properties under a Validations header.
 */
using System.ComponentModel;
using System.ComponentModel.Design;



internal class ValidationTextBoxActionList : DesignerActionList
{

    #region Property
    private GARVOLIX.Controls.Validations.ValidationTextBox.ValidationTextBox vtb;
    #endregion

    #region Constructor
    public ValidationTextBoxActionList(IComponent component) : base(component) {
        vtb = component as GARVOLIX.Controls.Validations.ValidationTextBox.ValidationTextBox; 
    }
    #endregion

    #region Properties

    public bool EnableClientScript
    {
        get { return vtb.EnableClientScript; }
        // The value is set through the property descriptor rather than directly so the designer
        // host registers the change, which persists it to markup and makes it undoable. The other
        // two setters follow the same pattern.
        set { TypeDescriptor.GetProperties(vtb)["EnableClientScript"].SetValue(vtb, value); }
    }

    public string ErrorMessage
    {
        get { return vtb.ErrorMessage; }
        set { TypeDescriptor.GetProperties(vtb)["ErrorMessage"].SetValue(vtb, value); }
    }

    public bool IsRequired
    {
        get { return vtb.IsRequired; }
        set { TypeDescriptor.GetProperties(vtb)["IsRequired"].SetValue(vtb, value); }
    }

    #endregion

    #region Menu Options
    public override DesignerActionItemCollection GetSortedActionItems()
    {
        DesignerActionItemCollection col = new DesignerActionItemCollection();
        col.Add(new DesignerActionHeaderItem("Validations"));
        // The first argument must name a public property of this action list. The category ties
        // the item to the header added above.
        col.Add(new DesignerActionPropertyItem("EnableClientScript","Enable Client Script", "Validations"));
        col.Add(new DesignerActionPropertyItem("IsRequired", "Is Required", "Validations"));
        col.Add(new DesignerActionPropertyItem("ErrorMessage", "Error Message", "Validations"));
        return col;
    }
    #endregion
}
