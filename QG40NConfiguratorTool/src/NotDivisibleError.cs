/*
 * Flags controls whose integer text is not a multiple of StepSize and offers to round it. The
 * constructor wires CheckIfDivisible and DisplayError into the RegisterError hooks used by
 * CheckErrors.
 */
using System;
using System.Windows.Forms;
using System.Globalization;


namespace QG40NConfiguratorTool
{
    public class NotDivisibleError : RegisterError
    {
        /// <summary>
        /// Default step of 15, so 0, 15, 30 and so on are accepted.
        /// </summary>
        public int StepSize { get; set; } = 15;
        public NotDivisibleError(UpdateControl uF, GetControlText gF) : base(uF, gF)
        {
            CheckError = CheckIfDivisible;
            DisplayErrorBox = DisplayError;
        }

        private bool CheckIfDivisible(int index)
        {
            bool returnValue = false;
            int val;
            // Text that does not parse as an int counts as no error.
            if (int.TryParse(GetFunction(myControls[index]).Replace(',' , '.') , NumberStyles.Any , CultureInfo.InvariantCulture, out val))
            {
                // Example: 50 % 15 = 5, which is not 0, so 50 is flagged.
                returnValue = (val % StepSize != 0);
            }

            return returnValue;
        }

        private bool DisplayError(int index)
        {
            bool shouldOverwrite = true;

            var stringVal = GetFunction(myControls[index]).Replace(',',  '.');
            
            int val;
            // The parse result is not checked here. This method runs only after CheckIfDivisible
            // parsed the same text.
            int.TryParse(stringVal, NumberStyles.Any, CultureInfo.InvariantCulture, out val);

            int difference = val % StepSize;

            // Subtracting the remainder gives 50 - 5 = 45. For negative input the remainder is
            // negative, so -20 becomes -15, moving toward zero.
            val -= difference;
            
            // Yes writes the rounded value into the control and returns true. No keeps the text
            // and returns false.
            if(MessageBox.Show("The value set for " + displayTexts[index] + " needs to be divisible by " + StepSize + ". Do you want to round the value down to " + val + "?", "" , MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                UpdateFunction(myControls[index], val.ToString());
            }
            else
            {
                shouldOverwrite = false;
            }

            return shouldOverwrite;
        }
    }
}
