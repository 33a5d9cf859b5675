/*
 * Extends the WinForms text box with a change flag, whole-text selection on focus and an Enter-key
 * event. Any TextChanged, including one caused by setting CValue or Text in code, sets HaveChanged
 * until a caller clears it. Pressing Enter raises OnEnterPress and swallows the key instead of
 * passing it to the base class, and EnterPress lets other code raise the same event. Making the
 * box read-only removes it from the Tab order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Daldara.Common.Windows.Control
{
	public class IKTextBox : System.Windows.Forms.TextBox
	{
		public event KeyPressEventHandler OnEnterPress;
		private System.ComponentModel.Container components = null;
		private bool _HaveChanged = false;

		public IKTextBox()
		{
			InitializeComponent();
	
			this.TextChanged +=new EventHandler(this.IKTextBox_TextChanged);
			this.ReadOnlyChanged +=new EventHandler(this.IKTextBox_ReadOnlyChanged);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		[DefaultValue(false),
			Category("BizPeri Configuration"),
			Description("Get or Set whether the control changed."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			ReadOnly(true)]
		public bool HaveChanged
		{
			get{return this._HaveChanged;}
			set{this._HaveChanged = value;}
		}

		[Category("BizPeri Configuration"),
			Description("Get or Set text."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			ReadOnly(true)]
		public string CValue
		{
			get{return this.Text;}
			set{this.Text= value;}
		}


		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Selecting everything on focus lets typing replace the whole content.
			this.SelectAll();
		}

		protected override void OnLostFocus(EventArgs e)
		{ 
			base.OnLostFocus(e);
			// This collapses the selection to the start so no highlight remains after focus moves
			// away.
			this.Select(0,0);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// A carriage return is the only key intercepted. Every other key goes to the base
			// handling.
			if(e.KeyChar =='\r')
			{
				if(OnEnterPress !=null)
				OnEnterPress(this,e);
				// Marking the key as handled stops further processing of the carriage return after
				// subscribers have seen it.
				e.Handled = true;
				return;
			}

			base.OnKeyPress (e);
		}
	
		#region ChangedEvent
		private void IKTextBox_TextChanged(object sender, System.EventArgs e)
		{
				this._HaveChanged = true;
		}

		private void IKTextBox_ReadOnlyChanged(object sender, EventArgs e)
		{
			// A read-only box is skipped when tabbing, and a writable one becomes a tab stop
			// again.
			this.TabStop = !this.ReadOnly;
		}
		#endregion

		public void EnterPress(KeyPressEventArgs e)
		{
			if(OnEnterPress !=null)
				OnEnterPress(this,e);
		}

		public IntPtr TextBoxHandle
		{
			get{
				try
				{
					// Reading Handle creates the window if it does not exist yet. Any exception
					// thrown while doing so is turned into IntPtr.Zero.
					return this.Handle;
				}
				catch(Exception)
				{
					return IntPtr.Zero;				
				}
			}
		}

	}
}
