/*
 * Builds a dialog at run time with one label and text box per parameter from a list of
 * dictionaries, skipping the first entry, and reports the typed values back to the owning
 * mainForm. The constructor lays out the controls and hooks the handlers. Key presses are filtered
 * so that a box only takes text that parses as a number. Closing by OK, Enter or the window frame
 * runs the FormClosed check, which tests each value against its min, max and step and, if all
 * pass, hands names and values to mainForm.updateLabelPars. Cancel clears checkVal first so that
 * closing skips the check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace WELRIVAN.Forms
{
    public partial class parForm : Form
    {
        private mainForm parentForm;
        /// <summary>
        /// Cleared only by Cancel; while true, every close of the form runs the check and hand-off
        /// in parForm_FormClosed.
        /// </summary>
        private bool checkVal = true;

        /// <summary>
        /// Each entry maps the keys name, default, min, max and step to text; entry 0 gets no
        /// control, and control i matches entry i + 1.
        /// </summary>
        LinkedList<Dictionary<string, string>> testPars;
        Label[] parLabels;
        TextBox[] parTextboxes;
        Button btnCancel;
        Button btnOK;
        /// <summary>
        /// One less than the list count; it stays 0 when the list has a single entry.
        /// </summary>
        int parNum;
        bool setResult = false;

        public parForm(mainForm pForm, string typeName, LinkedList<Dictionary<string, string>> tmpPars)
        {
            InitializeComponent();

            this.parentForm = pForm;
            this.testPars = tmpPars;

            // With a single entry there is nothing to edit: no controls or close handler are
            // added, so getResult stays false.
            if (testPars.Count != 1)
            {
                int labelYIncrement = 30;
                int labelStartX = 12;
                int labelStartY = 13;
                int textboxStartX = 82;
                int textboxStartY = 10;
                int btnCancelStartX = 12;
                int btnCancelStartY = 10;
                int btnOKStartX = 122;
                int btnOKStartY = 10;

                parNum = testPars.Count - 1;
                parLabels = new Label[parNum];
                parTextboxes = new TextBox[parNum];

                for (int i = 0; i < parNum; i++)
                {
                    parLabels[i] = new Label();
                    parLabels[i].Location = new System.Drawing.Point(labelStartX, labelStartY + i * labelYIncrement);
                    parLabels[i].AutoSize = true;
                    parLabels[i].Name = "label_" + i;
                    parLabels[i].Size = new System.Drawing.Size(40, 13);
                    parLabels[i].Text = testPars.ElementAt(i + 1)["name"];

                    parTextboxes[i] = new TextBox();
                    parTextboxes[i].Location = new System.Drawing.Point(textboxStartX, textboxStartY + i * labelYIncrement);
                    parTextboxes[i].Name = "textbox_" + i;
                    parTextboxes[i].Size = new System.Drawing.Size(100, 20);
                    // The default text is shown as given and is not checked until the form closes.
                    parTextboxes[i].Text = testPars.ElementAt(i + 1)["default"];
                    // Every box shares one key filter, which also closes the form on Enter.
                    parTextboxes[i].KeyPress += new KeyPressEventHandler(parForm_KeyPress);

                    // Rows are 30 pixels apart, and the buttons move down one row per parameter
                    // and then 20 more, so with two parameters they sit at y 10 + 2·30 + 20 = 90.
                    btnCancelStartY += labelYIncrement;
                    btnOKStartY += labelYIncrement;
                }

                btnCancelStartY += 20;
                btnOKStartY += 20;

                btnCancel = new Button();
                btnCancel.Location = new System.Drawing.Point(btnCancelStartX, btnCancelStartY);
                btnCancel.Name = "btn_cancel";
                btnCancel.Text = "Cancel";
                btnCancel.Size = new System.Drawing.Size(60, 21);
                btnCancel.UseVisualStyleBackColor = true;
                btnCancel.Click += new EventHandler(btnCancel_Click);

                btnOK = new Button();
                btnOK.Location = new System.Drawing.Point(btnOKStartX, btnOKStartY);
                btnOK.Name = "btn_ok";
                btnOK.Text = "OK";
                btnOK.Size = new System.Drawing.Size(60, 21);
                btnOK.UseVisualStyleBackColor = true;
                btnOK.Click += new EventHandler(btnOK_Click);

                this.ShowIcon = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = typeName;

                for (int i = 0; i < parNum; i++)
                {
                    this.Controls.Add(parLabels[i]);
                    this.Controls.Add(parTextboxes[i]);
                }
                this.Controls.Add(btnCancel);
                this.Controls.Add(btnOK);

                // Equal minimum and maximum fix the size: with two parameters it is 122 + 88 = 210
                // by 90 + 70 = 160.
                this.MaximumSize = new System.Drawing.Size(btnOKStartX + 88, btnOKStartY + 70);
                this.MinimumSize = new System.Drawing.Size(btnOKStartX + 88, btnOKStartY + 70);

                // The check runs on FormClosed, after the window has closed, whichever way it was
                // closed.
                this.FormClosed += new FormClosedEventHandler(parForm_FormClosed);
            }
            
        }

        /// <summary>
        /// Callers read this after the dialog closes to learn whether updateLabelPars was called.
        /// </summary>
        public bool getResult()
        {
            return setResult;
        }

        void parForm_FormClosed(object sender, EventArgs e)
        {
            // Fields are checked in list order; value, min, max and step all go through
            // double.Parse, which uses the current culture's number format.
            if (checkVal)
            {
                // Index i of both arrays holds entry i + 1's name and its text exactly as typed.
                String[] validParNames = new string[parNum];
                String[] validParValues = new string[parNum];
                for (int i = 0; i < parNum; i++)
                {
                    String temp = parTextboxes[i].Text;
                    try
                    {
                        double tempVal = double.Parse(temp);
                        double minVal = double.Parse(testPars.ElementAt(i + 1)["min"]);
                        double maxVal = double.Parse(testPars.ElementAt(i + 1)["max"]);
                        double stepVal = double.Parse(testPars.ElementAt(i + 1)["step"]);
                        // Bounds are inclusive: with min 0 and max 10, both 0 and 10 pass.
                        if (tempVal < minVal || tempVal > maxVal)
                        {
                            WELRIVAN.Utilities.log.debug("Invalid input for \"" + testPars.ElementAt(i + 1)["name"] + "\"");
                            parentForm.popErrors("Error", "Invalid input for \"" + testPars.ElementAt(i + 1)["name"] + "\"");
                            // Only the first failing field is reported; the fields after it are
                            // not checked, and nothing is passed on.
                            return;
                        }
                        // A value passes only if value/step is a whole number, so 1.5 with step
                        // 0.5 gives 3 and passes, while 1.2 gives 2.4 and is rejected.
                        double stepTest = tempVal / stepVal;
                        // The 1e-9 tolerance absorbs rounding in the division, such as 0.3 / 0.1
                        // coming out as 2.9999999999999996.
                        if (Math.Abs(stepTest - Math.Round(stepTest)) > 1e-9)
                        {
                            WELRIVAN.Utilities.log.debug("Invalid input for \"" + testPars.ElementAt(i + 1)["name"] + "\"");
                            parentForm.popErrors("Error", "Invalid input for \"" + testPars.ElementAt(i + 1)["name"] + "\"");
                            return;
                        }
                        validParNames[i] = testPars.ElementAt(i + 1)["name"];
                        validParValues[i] = temp;
                    }
                    catch (Exception ex)
                    {
                        // Text or limits that don't parse are logged and reported like a value
                        // out of range, and nothing is passed on.
                        WELRIVAN.Utilities.log.error(ex.Message);
                        parentForm.popErrors("Error", "Invalid input for \"" + testPars.ElementAt(i + 1)["name"] + "\"");
                        return;
                    }
                }
                // Reached only when every field passed, so parentForm gets all values at once or
                // none.
                parentForm.updateLabelPars(validParNames, validParValues);
                setResult = true;
            }
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            // Cleared before Close so the FormClosed check sees it and skips validation.
            checkVal = false;
            this.Close();
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // OK does nothing of its own; the check on close decides whether values are kept.
            this.Close();
        }

        // handle user input to textbox 
        private void parForm_KeyPress(object sender, KeyPressEventArgs k)
        {
            var textbox = (TextBox)sender;

            // A space becomes the null character, which is not above ' ' and so skips the parse
            // below.
            if (k.KeyChar == ' ')
                k.KeyChar = (char)0;

            // The test puts the key where it lands: at the caret, over any selected text.
            String newText = textbox.Text.Remove(textbox.SelectionStart, textbox.SelectionLength).Insert(textbox.SelectionStart, k.KeyChar.ToString());
            // A lone "-" does not parse, so a minus that leaves only "-" is let through.
            if (k.KeyChar == '-' && newText == "-")
                return;

            // Only printable keys are tested; Backspace, Enter and other control keys pass
            // untouched. Typing a after 12 gives 12a, which fails to parse and is dropped.
            if (k.KeyChar > ' ')
            {
                try
                {
                    double.Parse(newText);
                }
                catch
                {
                    k.KeyChar = (char)0;
                }
            }

            // close form on enter key pressed
            if (k.KeyChar == '\r')
                this.Close();
        }

    }
}
