/*
 * Serves as a base user control that keeps a list of bindings, each tying a target control to a
 * REG register with optional in and out customFunction hooks and a ControlFlow direction, and that
 * manages which child controls are shown. HideControls records the currently visible children in
 * visibleControls and hides them. ShowControls, EnableControls and DisableControls then act only
 * on that recorded list, so they do nothing until HideControls has run. SetupWindow shows the
 * recorded controls and sets the progress bar to done.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Configurator.Core;

namespace QG40NConfiguratorTool
{
    public enum controlType
    {
        text,
        number,
        misc
    }

    public enum ControlFlow
    {
        cIn,
        cOut,
        cUpdateable
    }

    public class iInterfaceFile :UserControl
    {
        public List<TextControl> TextControls = new List<TextControl>();
        public List<Control> visibleControls = new List<Control>();

        public TextControl AddTextControl(Control tar, REG reg, ControlFlow f)
        {
            return AddTextControl(tar,reg, f, "");
            
        }
        public TextControl AddTextControl(Control tar, REG reg,ControlFlow f, string dName)
        {
            return AddTextControl(tar, reg, null, null, f, dName);            
        }
        public TextControl AddTextControl(Control tar, REG reg,customFunction fin, ControlFlow f, string dName)
        {
            return AddTextControl(tar, reg, fin, null, f, dName);
        }
        /// <summary>
        /// Every shorter overload ends here, passing null for any missing function and an empty
        /// display name; the entry just appended is returned.
        /// </summary>
        public TextControl AddTextControl(Control tar, REG reg, customFunction fin, customFunction fout, ControlFlow f,string dName)
        {
            TextControls.Add(new TextControl()
            {
                target = tar,
                register = reg,
                inFunction = fin,
                outFunction = fout,
                flow = f,
                displayName =dName
            });

            return TextControls.Last();
        }

        /// <summary>
        /// Subclasses that do not override this hand callers null.
        /// </summary>
        public virtual List<string> GetPDF()
        {
            return null;
        }

        /// <summary>
        /// Swaps in a new empty list rather than clearing the old one, so references to the
        /// previous list keep their entries; visibleControls is left as it is.
        /// </summary>
        public void Clear()
        {
            if (TextControls != null)
            {
                TextControls = new List<TextControl>();
            }

        }


        public void DisableControls()
        {
            foreach (Control c in visibleControls)
            {
                MainForm.Disable(c);
            }
        }


        public void EnableControls()
        {
            foreach (Control c in visibleControls)
            {
                MainForm.Enable(c);
            }
        }

        public void HideControls()
        {
            if (visibleControls.Count == 0)
            {
                visibleControls = new List<Control>();
            }

            // Visible children are appended without clearing the list first, so a control already
            // recorded can be added again.
            foreach (Control c in Controls)
            {
                if (c.Visible)
                {
                    visibleControls.Add(c);
                }

            }
            foreach (Control c in visibleControls)
            {
                MainForm.MakeInvisible(c);


            }
        }

        public void ShowControls()
        {
            foreach (Control c in visibleControls)
            {
                // A recorded control whose Enabled is false stays hidden.
                if (c.Enabled)
                {
                    MainForm.MakeVisible(c);
                }

            }
        }

        public virtual void SetupWindow()
        {
            ShowControls();
            Progress.SetProgressBar(Progress.done);
        }

        public virtual void EnterForm()
        {
        }
    }
}
