/*
 * Checks the IK controls while they sit on a shown form: CValue and HaveChanged, Enter handling,
 * focus selection, tab stops and the date picker's events. Host adds each control to the one form
 * the test class owns and shows it, so all controls in a test share that window and Dispose
 * releases them together. Keys and clicks are simulated by handing Windows messages straight to a
 * control's non-public WndProc through reflection. Application.DoEvents is pumped where focus
 * changes or painting must be delivered through the queue.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Daldara.Common.Windows.Control;
using Xunit;

// The tests show forms, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Daldara.Common.Windows.Control.Tests
{
	/// <summary>
	/// Each test hosts the controls on a shown Form, as a program's form does.
	/// </summary>
	public class ControlTests : IDisposable
	{
		/// <summary>
		/// These are the Win32 numbers for a typed-character message and a left-button press, plus
		/// the wParam flag that marks the left button as down.
		/// </summary>
		private const int WM_CHAR = 0x0102;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int MK_LBUTTON = 0x0001;

		private Form form = new Form();

		private T Host<T>(T control) where T : System.Windows.Forms.Control
		{
			this.form.Controls.Add(control);
			// Show makes the control visible, and DoEvents runs the queued creation and paint
			// messages, so Focus and message sends then act on a live window.
			this.form.Show();
			Application.DoEvents();
			return control;
		}

		public void Dispose()
		{
			this.form.Dispose();
		}

		// Hands a message to the control's own WndProc, as the message loop would.
		private static void Send(System.Windows.Forms.Control control, int msg, int wParam, int lParam)
		{
			// Reading Handle creates the window if needed, so a message can be sent before the
			// control was ever shown.
			object[] args = { Message.Create(control.Handle, msg, (IntPtr)wParam, (IntPtr)lParam) };
			control.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
		}

		private static void ClickCheckBox(IKDateTimePicker picker)
		{
			// lParam packs y in the high word and x in the low word, so for a picker 20 pixels
			// high this is 10 << 16 | 8 = 655368: a point 8 pixels from the left at half height,
			// which the tests expect to toggle Checked.
			Send(picker, WM_LBUTTONDOWN, MK_LBUTTON, (picker.Height / 2) << 16 | 8);
		}

		#region IKTextBox

		[Fact]
		public void TextBoxCValueAndTypingSetHaveChanged()
		{
			IKTextBox box = this.Host(new IKTextBox());

			box.CValue = "abc";
			Assert.Equal("abc", box.Text);
			Assert.True(box.HaveChanged);

			box.HaveChanged = false;
			// The caret goes to the end, so the typed 'x' appends and gives "abcx".
			box.Select(3, 0);
			Send(box, WM_CHAR, 'x', 0);
			Assert.Equal("abcx", box.CValue);
			Assert.True(box.HaveChanged);
		}

		[Fact]
		public void TextBoxEnterRaisesOnEnterPressAndIsKeptFromKeyPress()
		{
			IKTextBox box = this.Host(new IKTextBox());
			KeyPressEventArgs entered = null;
			string keys = "";
			box.OnEnterPress += (sender, e) => { Assert.Same(box, sender); entered = e; };
			box.KeyPress += (sender, e) => keys += e.KeyChar;

			Send(box, WM_CHAR, '\r', 0);
			Assert.Equal('\r', entered.KeyChar);
			Assert.True(entered.Handled);

			// keys ends as "x", which shows that the earlier '\r' never reached KeyPress.
			Send(box, WM_CHAR, 'x', 0);
			Assert.Equal("x", keys);

			KeyPressEventArgs fromCode = new KeyPressEventArgs('\r');
			// When called from code, EnterPress passes the caller's own args object to
			// OnEnterPress.
			box.EnterPress(fromCode);
			Assert.Same(fromCode, entered);
		}

		[Fact]
		public void TextBoxFocusSelectsAllAndLeavingClearsSelection()
		{
			IKTextBox box = this.Host(new IKTextBox());
			IKTextBox other = this.Host(new IKTextBox());
			box.CValue = "hello";
			// Focusing the other box first, then clearing the selection, makes the later
			// SelectionLength of 5 come from the focus change and not from CValue.
			Assert.True(other.Focus());
			Application.DoEvents();
			box.Select(0, 0);
			string focus = "";
			box.GotFocus += (sender, e) => focus += "got ";
			box.LostFocus += (sender, e) => focus += "lost";

			Assert.True(box.Focus());
			Application.DoEvents();
			Assert.Equal(5, box.SelectionLength);

			Assert.True(other.Focus());
			Application.DoEvents();
			Assert.Equal(0, box.SelectionLength);
			Assert.Equal("got lost", focus);
		}

		[Fact]
		public void TextBoxHandleIsCreatedWhenNeededAndReadOnlyLeavesTabOrder()
		{
			// The box is never hosted, so its handle exists only once TextBoxHandle asks for it.
			using(IKTextBox box = new IKTextBox())
			{
				Assert.False(box.IsHandleCreated);
				IntPtr handle = box.TextBoxHandle;
				Assert.True(box.IsHandleCreated);
				Assert.Equal(box.Handle, handle);

				box.ReadOnly = true;
				Assert.False(box.TabStop);
				box.ReadOnly = false;
				Assert.True(box.TabStop);
			}
		}

		#endregion

		#region IKCheckBox and IKRadioButton

		[Fact]
		public void CheckBoxCValueAndAnyChangeSetHaveChanged()
		{
			IKCheckBox check = this.Host(new IKCheckBox());

			check.CValue = true;
			Assert.True(check.Checked);
			Assert.True(check.HaveChanged);

			check.HaveChanged = false;
			check.Checked = false;
			Assert.False(check.CValue);
			Assert.True(check.HaveChanged);
		}

		[Fact]
		public void RadioButtonCheckingAnotherOfTheGroupClearsItAndSetsHaveChanged()
		{
			IKRadioButton first = this.Host(new IKRadioButton());
			IKRadioButton second = this.Host(new IKRadioButton());

			first.CValue = true;
			Assert.True(first.Checked);
			Assert.True(first.HaveChanged);

			first.HaveChanged = false;
			second.CValue = true;
			Assert.False(first.CValue);
			Assert.True(first.HaveChanged);
			Assert.True(second.HaveChanged);
		}

		[Fact]
		public void TabStopFollowsEnabled()
		{
			System.Windows.Forms.Control[] controls = { this.Host(new IKCheckBox()), this.Host(new IKRadioButton()), this.Host(new IKDateTimePicker()) };
			foreach(System.Windows.Forms.Control control in controls)
			{
				control.Enabled = false;
				Assert.False(control.TabStop);
				control.Enabled = true;
				Assert.True(control.TabStop);
			}
		}

		#endregion

		#region IKDateTimePicker

		[Fact]
		public void PickerWithCheckBoxTakesADateOrLeavesTheBoxUnchecked()
		{
			IKDateTimePicker picker = this.Host(new IKDateTimePicker());
			picker.ShowCheckBox = true;
			DateTime day = new DateTime(2024, 3, 18);

			picker.CValue = DBNull.Value;
			Assert.False(picker.Checked);
			Assert.Equal(DBNull.Value, picker.CValue);

			picker.CValue = day;
			Assert.True(picker.Checked);
			Assert.Equal(day, picker.Value);
			Assert.Equal(day, picker.CValue);

			// With ShowCheckBox set, null is stored like DBNull.
			picker.CValue = null;
			Assert.Equal(DBNull.Value, picker.CValue);
		}

		[Fact]
		public void PickerWithoutCheckBoxTakesADateAndIgnoresOtherValues()
		{
			IKDateTimePicker picker = this.Host(new IKDateTimePicker());
			DateTime day = new DateTime(2024, 3, 18);

			picker.CValue = day;
			Assert.Equal(day, picker.Value);

			// Without a check box there is no empty state, so DBNull and null leave the last date
			// in place.
			picker.CValue = DBNull.Value;
			Assert.Equal(day, picker.CValue);

			picker.CValue = null;
			Assert.Equal(day, picker.CValue);
		}

		[Fact]
		public void PickerValueChangeRaisesValuesChangedAndSetsHaveChanged()
		{
			IKDateTimePicker picker = this.Host(new IKDateTimePicker());
			int raised = 0;
			picker.ValuesChanged += (sender, e) => raised++;

			picker.Value = new DateTime(2024, 3, 18);
			Assert.Equal(1, raised);
			Assert.True(picker.HaveChanged);
		}

		[Fact]
		public void PickerValuesChangedIsNotRaisedAgainByItsSubscriber()
		{
			IKDateTimePicker picker = this.Host(new IKDateTimePicker());
			DateTime later = new DateTime(2024, 3, 19);
			int raised = 0;
			// The subscriber changes Value again while the event is being raised; raised stays at
			// 1, so that nested change does not re-raise.
			picker.ValuesChanged += (sender, e) => { raised++; picker.Value = later; };

			picker.Value = new DateTime(2024, 3, 18);
			Assert.Equal(1, raised);
			Assert.Equal(later, picker.Value);

			// A later outside change raises again, so the guard against re-raising is released
			// after each event.
			picker.Value = new DateTime(2024, 3, 20);
			Assert.Equal(2, raised);
		}

		[Fact]
		public void PickerCheckBoxClickRaisesCheckedChanged()
		{
			IKDateTimePicker picker = this.Host(new IKDateTimePicker());
			picker.ShowCheckBox = true;
			picker.CValue = DBNull.Value;
			object source = null;
			int raised = 0;
			picker.CheckedChanged += (sender, e) => { source = sender; raised++; };

			ClickCheckBox(picker);
			Assert.True(picker.Checked);
			Assert.Equal(1, raised);
			Assert.Same(picker, source);

			ClickCheckBox(picker);
			Assert.False(picker.Checked);
			Assert.Equal(2, raised);
		}

		[Fact]
		public void PickerCheckedChangedFollowsTheLastReportedState()
		{
			IKDateTimePicker picker = this.Host(new IKDateTimePicker());
			picker.ShowCheckBox = true;
			picker.CValue = DBNull.Value;
			int raised = 0;

			// Without a subscriber the new state is not recorded, so the last reported state stays false.
			ClickCheckBox(picker);
			Assert.True(picker.Checked);
			picker.CheckedChanged += (sender, e) => raised++;

			// A click that leaves Checked equal to the last reported state raises nothing.
			ClickCheckBox(picker);
			Assert.False(picker.Checked);
			Assert.Equal(0, raised);

			// A change made by code is not reported by the messages that are not left clicks.
			picker.Checked = true;
			// Refresh and DoEvents pass paint and other non-click messages through the picker, so
			// they give it a chance to report the code change.
			picker.Refresh();
			Application.DoEvents();
			Assert.Equal(0, raised);

			// Without ShowCheckBox a click reports nothing.
			picker.ShowCheckBox = false;
			ClickCheckBox(picker);
			Assert.Equal(0, raised);
		}

		#endregion
	}
}
