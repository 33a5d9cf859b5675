/*
 * Extends the WinForms radio button with a change flag and a value alias. The constructor forces
 * system flat style and hooks two of the control's own events. Any change of the checked state
 * sets HaveChanged, which stays true until a caller resets it. Enabling or disabling the button
 * makes it a tab stop only while it is enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Daldara.Common.Windows.Control
{
	public class IKRadioButton : System.Windows.Forms.RadioButton
	{
		private System.ComponentModel.Container components = null;
		private bool _HaveChanged = false;

		public IKRadioButton()
		{
			InitializeComponent();

			// FlatStyle를 System으로 설정
			this.FlatStyle = System.Windows.Forms.FlatStyle.System;

			// With AutoCheck, checking one button clears its sibling in the same container, which
			// raises CheckedChanged there too. Both buttons are then marked as changed, as is any
			// change made through CValue.
			this.CheckedChanged += new EventHandler(this.IKRadioButton_CheckedChanged);

			EnabledChanged +=new EventHandler(IKRadioButton_EnabledChanged);
		}

		[DefaultValue(false),
			Category("BizPeri Configuration"),
			Description("Get or Set whether the control changed."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			ReadOnly(true)]
		public bool HaveChanged
		{
			get{ return _HaveChanged; }
			set{ _HaveChanged = value; }
		}

		[DefaultValue(false),
			Category("BizPeri Configuration"),
			Description("Get or Set whether the control checked."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			ReadOnly(true)]
		public bool CValue
		{
			get{ return this.Checked; }
			set{ this.Checked = value; }
		}


		#region Basic Method

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}


		#endregion
	
		#region Event Handler
		
		private void IKRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this._HaveChanged = true;
		}

		 

		#endregion
		private void IKRadioButton_EnabledChanged(object sender, EventArgs e)
		{
			// A disabled button drops out of the Tab order, and enabling it again restores
			// TabStop.
			this.TabStop = this.Enabled;
		}


	}
}
