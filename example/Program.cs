/*
 * Puts one of each input control on a window, loads starting values into them through CValue as a
 * record form would, then clears every change flag so that only later edits count. Pressing Enter
 * in the text box writes each control's CValue and HaveChanged into the label, then clears the
 * flags again, so each report covers the edits made since the previous one. Toggling the date
 * picker's check box replaces the label text with its checked state.
 */
using System;
using System.Windows.Forms;
using Daldara.Common.Windows.Control;

namespace Daldara.Common.Windows.Control.Example
{
	/// <summary>
	/// A host form: it loads a record through CValue, and Enter in the text box shows what changed.
	/// </summary>
	public class ExampleForm : Form
	{
		private IKTextBox textBox = new IKTextBox();
		private IKCheckBox checkBox = new IKCheckBox();
		private IKRadioButton radioButton1 = new IKRadioButton();
		private IKRadioButton radioButton2 = new IKRadioButton();
		private IKDateTimePicker dateTimePicker = new IKDateTimePicker();
		private Label label = new Label();

		public ExampleForm()
		{
			this.Text = "Example";
			this.Width = 320;
			this.Height = 340;
			this.checkBox.Text = "Check box";
			this.radioButton1.Text = "Radio button 1";
			this.radioButton2.Text = "Radio button 2";
			// With the check box shown, the picker can hold no date: DBNull in CValue leaves it
			// unchecked.
			this.dateTimePicker.ShowCheckBox = true;

			System.Windows.Forms.Control[] controls = { this.textBox, this.checkBox, this.radioButton1, this.radioButton2, this.dateTimePicker, this.label };
			for(int i = 0; i < controls.Length; i++)
			{
				// Stacks the controls 30 pixels apart, with control i at y = 10 + 30i, so the
				// label (i = 5) lands at y = 160.
				controls[i].SetBounds(10, 10 + i * 30, 280, 24);
				this.Controls.Add(controls[i]);
			}
			// This comes after the loop, which gave every control a height of 24, so that the
			// label has room for five report lines.
			this.label.Height = 120;

			// Starting values, as a form that loads a record sets them.
			this.textBox.CValue = "text";
			this.checkBox.CValue = false;
			this.radioButton1.CValue = true;
			this.dateTimePicker.CValue = DBNull.Value;
			// Setting CValue also sets HaveChanged, so without this the first report would mark
			// the loaded values as changed.
			this.ClearChanged();

			this.textBox.OnEnterPress += new KeyPressEventHandler(this.textBox_OnEnterPress);
			this.dateTimePicker.CheckedChanged += new EventHandler(this.dateTimePicker_CheckedChanged);
		}

		private void ClearChanged()
		{
			this.textBox.HaveChanged = false;
			this.checkBox.HaveChanged = false;
			this.radioButton1.HaveChanged = false;
			this.radioButton2.HaveChanged = false;
			this.dateTimePicker.HaveChanged = false;
		}

		private static string Line(string name, object value, bool changed)
		{
			return name + ": " + value + (changed ? " (changed)" : "") + Environment.NewLine;
		}

		private void textBox_OnEnterPress(object sender, KeyPressEventArgs e)
		{
			this.label.Text = Line("Text box", this.textBox.CValue, this.textBox.HaveChanged)
				+ Line("Check box", this.checkBox.CValue, this.checkBox.HaveChanged)
				+ Line("Radio button 1", this.radioButton1.CValue, this.radioButton1.HaveChanged)
				+ Line("Radio button 2", this.radioButton2.CValue, this.radioButton2.HaveChanged)
				+ Line("Date picker", this.dateTimePicker.CValue, this.dateTimePicker.HaveChanged);
			this.ClearChanged();
		}

		private void dateTimePicker_CheckedChanged(object sender, EventArgs e)
		{
			this.label.Text = "Date picker checked: " + this.dateTimePicker.Checked;
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
