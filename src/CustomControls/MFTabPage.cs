/*
 * Turns a TabPage into a plain control by copying its color, text, name and tag and moving its
 * child controls over. Buttons tagged "MFButton" or "MFHiddenButton" are replaced by wrappers
 * built from them.
 */
using System.Windows.Forms;
using MaskFit.CustomControls;

namespace MaskFit.CustomControls
{
  public class MFTabPage : Control
  {
    public MFTabPage(TabPage tabPage) 
    {
      BackColor = tabPage.BackColor;
      Text = tabPage.Text;
      Name = tabPage.Name;
      Tag = tabPage.Tag;

      Control toInsert;
      // The children are copied into an ArrayList first because adding one to this control takes
      // it out of tabPage.Controls, which would change the collection during the loop.
      foreach (Control ctrl in new System.Collections.ArrayList(tabPage.Controls))
      {
        toInsert = ctrl;
        if (ctrl is Button && (string)ctrl.Tag == "MFButton")
        {
          toInsert = new MFButton(ctrl as Button);
        }
        else if (ctrl is Button && (string)ctrl.Tag == "MFHiddenButton")
        {
          toInsert = new MFHiddenButton(ctrl as Button);
        }
        Controls.Add(toInsert);
      }
    }
  }
}
