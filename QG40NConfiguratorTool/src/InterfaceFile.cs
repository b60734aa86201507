/*
 * Hosts a configuration page whose controls are bound to registers through a list of TextControl
 * entries, each pairing a control with a REG, optional in and out functions, a ControlFlow and a
 * display name. HideControls records which child controls are currently visible and hides them
 * through MainForm. ShowControls, EnableControls and DisableControls act only on that recorded
 * list, so HideControls must run first for them to have any effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Configurator.Core;

namespace QG40NConfiguratorTool
{
    public class InterfaceFile : UserControl
    {
         public List<TextControl> TextControls = new List<TextControl>();
         public List<Control> visibleControls = new List<Control>();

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

         /// <summary>
         /// Every shorter overload ends here, passing null for any omitted function and an empty
         /// display name; the new entry is appended and returned so the caller can adjust it
         /// further.
         /// </summary>
         public TextControl AddTextControl(Control tar, REG reg, customFunction fin, customFunction fout, ControlFlow f, string dName)
        {
            TextControls.Add(new TextControl() { target = tar, register = reg, inFunction = fin, outFunction = fout, flow = f ,displayName = dName });
            return TextControls.Last();
        }

        /// <summary>
        /// The base version returns null, so callers must handle a null list from pages that do not
        /// override it.
        /// </summary>
        public virtual List<string> GetPDF()
        {
            return null;
        }

        public void Clear()
        {
            // A null list stays null; otherwise all bindings are dropped by swapping in a new
            // empty list.
            if(TextControls != null)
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

            // Only controls visible at this moment are recorded, so ShowControls later restores
            // just those.
            foreach (Control c in Controls)
            {
                if (c.Visible)
                {
                    visibleControls.Add(c);
                }
            }

            foreach (Control i in visibleControls)
            {
                MainForm.MakeInvisible(i);
            }
        }

        public void ShowControls()
        {
            foreach (Control i in visibleControls)
            {
                // Recorded controls that are now disabled stay hidden.
                if (i.Enabled)
                {
                    MainForm.MakeVisible(i);
                }
            }
        }

        public virtual void SetupWindow()
        {
            // Restores the recorded controls, then marks progress as done.
            ShowControls();
         Progress.SetProgressBar(Progress.done);
        }

        public virtual void EnterForm()
        {
        }

    }
}
