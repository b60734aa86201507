/*
 * Flags controls whose numeric text is above MaxValue and offers to clamp it. The constructor
 * plugs the two private methods into the RegisterError hooks, so CheckErrors calls them per
 * control index.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace QG40NConfiguratorTool
{
    public class MaximumValueExceededError : RegisterError
    {
        /// <summary>
        /// Limit used both for the check and for the replacement text, default 90.
        /// </summary>
        public float MaxValue { get; set; } = 90;
        public MaximumValueExceededError(UpdateControl uF, GetControlText gF) : base(uF, gF)
        {
            CheckError = CheckIfExceeded;
            DisplayErrorBox = DisplayError;
        }

        private bool CheckIfExceeded(int index)
        {
            bool returnValue = false;
            float val;
            // Commas become dots, so "45,5" parses as 45.5 under the invariant culture. Text that
            // fails to parse counts as no error.
            if(float.TryParse(GetFunction(myControls[index]).Replace(',','.') , NumberStyles.Any, CultureInfo.InvariantCulture, out val))
            {
                // The comparison is strict, so a value of exactly 90 passes.
                returnValue = (val > MaxValue);
            }
            return returnValue;
        }

        private bool DisplayError(int index)
        {
            bool shouldOverwrite = true;

            // On Yes, the control text becomes MaxValue and the method returns true. On No, it
            // returns false, which makes CheckErrors return false.
            if(MessageBox.Show("The value set for " + displayTexts[index] + " exceeds the sensors maximum value of " + MaxValue.ToString("0.0") + ". Do you wish to change the value to " + MaxValue.ToString() + "?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                UpdateFunction(myControls[index], MaxValue.ToString());
            }
            else
            {
                shouldOverwrite = false;
            }
            return shouldOverwrite;
        }
    }
}
