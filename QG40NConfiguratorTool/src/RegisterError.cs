/*
 * Forms the base for input checks run over a set of controls. Subclasses assign CheckError and
 * DisplayErrorBox. AddControl registers a control with the name shown in messages, CheckErrors
 * walks them in order, and Close empties both lists. Control text is read and written only through
 * the delegates passed to the constructor.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace QG40NConfiguratorTool
{
    public delegate void UpdateControl(Control c, string newText);
    public delegate string GetControlText(Control c);
    public delegate bool MatchingFunction(int index);
    public delegate bool DisplayError(int index);

    public abstract class RegisterError
    {
        /// <summary>
        /// Parallel to displayTexts, so the same index gives a control and its name.
        /// </summary>
        protected List<Control> myControls;
        protected List<string> displayTexts;
        protected MatchingFunction CheckError;
        protected DisplayError DisplayErrorBox;
        protected UpdateControl UpdateFunction;
        protected GetControlText GetFunction;

        public RegisterError(UpdateControl uF , GetControlText gF)
        {
            myControls = new List<Control>();
            displayTexts = new List<string>();
            UpdateFunction = uF;
            GetFunction = gF;
        }

        public bool CheckErrors()
        {
            bool shouldOverwrite = true;
            if (myControls != null)
                for (int i = 0; i < myControls.Count; i++)
                {
                    // If either hook is unset, no control is checked and the result stays true.
                    if (CheckError != null && DisplayErrorBox != null && CheckError(i))
                    {
                        // With &=, every flagged control still gets its prompt after an earlier
                        // one is declined. The result is false if any prompt is declined.
                        shouldOverwrite &= DisplayErrorBox(i);
                    }
                }

            return shouldOverwrite;
        }

        public bool AddControl(Control c, string displayText)
        {
            bool worked = false;

            // A null control is skipped and false is returned, so the two lists stay the same
            // length.
            if(c != null)
            {
                myControls.Add(c);
                displayTexts.Add(displayText);
                worked = true;
            }

            return worked;
        }

        /// <summary>
        /// Clears the controls and their display texts, so later AddControl calls pair up anew.
        /// </summary>
        public void Close()
        {
            myControls.Clear();
            displayTexts.Clear();
        }
    }
}
