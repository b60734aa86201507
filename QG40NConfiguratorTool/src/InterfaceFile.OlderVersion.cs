/*
 * Base user control for configurator pages that keeps two lists: TextControl bindings tying a UI
 * control to a register, optional in and out custom functions, a flow and a display name, and the
 * child controls recorded when the page was hidden. HideControls fills that second list, and
 * ShowControls, EnableControls and DisableControls act only on what it holds, so hiding must come
 * first. SetupWindow shows the recorded controls and then sets the progress bar.
 */
using QG40NConfiguratorTool.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static QG40NConfiguratorTool.CommunicationHandler;
namespace QG40NConfiguratorTool
{
    public class InterfaceFile : UserControl
    {
        public List<TextControl> TextControls = new List<TextControl>();
        public List<Control> visibleControls = new List<Control>();

        /// <summary>
        /// The shorter overloads pass an empty display name or null in and out functions, and each
        /// call ends in the six-argument version.
        /// </summary>
        public TextControl AddTextControl(Control tar, REG reg, ControlFlow f)
        {
            return AddTextControl(tar, reg, f, "");
        }
        public TextControl AddTextControl(Control tar, REG reg, ControlFlow f, string dName)
        {
            return AddTextControl(tar, reg, null, null, f, dName);
        }

        public TextControl AddTextControl(Control tar, REG reg, customFunction fin, ControlFlow f, string dName)
        {
            return AddTextControl(tar, reg, fin, null, f, dName);
        }
        
        public TextControl AddTextControl(Control tar, REG reg, customFunction fin, customFunction fout, ControlFlow f, string dName)
        {
            TextControls.Add(new TextControl { target = tar, register = reg, inFunction = fin, outFunction = fout, flow = f, displayName = dName});

            // Returns the entry just appended.
            return TextControls.Last();
        }

        public virtual List<string> GetPDF()
        {
            // The base version returns null.
            return null;
        }

        /// <summary>
        /// Clear textControls
        /// </summary>
        public void Clear()
        {
            // Assigning a new list leaves any list handed out earlier with its entries.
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
            // Entries from earlier calls are kept, and each call appends every currently visible
            // direct child again.
            if (visibleControls.Count == 0)
            {
                visibleControls = new List<Control>();
            }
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
                // Controls whose Enabled is false stay hidden.
                if(c.Enabled)
                MainForm.MakeVisible(c);
            }
        }

        public virtual void SetupWindow()
        {
            ShowControls();

            // Runs only after the recorded controls have been shown.
            Progress.SetProgressBar(Progress.done);
        }

        public virtual void EnterForm()
        {
            
        }


    }
}
