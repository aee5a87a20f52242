/*
 * Gives the control a smart-tag panel on the design surface. The action list collection is built
 * on the first request with a single ValidationTextBoxActionList for the designed component. It is
 * then cached in the field and returned on every later call.
 */
using System.Web;
using System.ComponentModel.Design;
using System.Web.UI.Design;

namespace GARVOLIX.Controls.Validations.ValidationTextBox
{
    internal class ValidationTextBoxDesigner : ControlDesigner
    {
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (null == actionLists)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new ValidationTextBoxActionList(this.Component));
                }
                return actionLists;
            }
        }
    }
}
