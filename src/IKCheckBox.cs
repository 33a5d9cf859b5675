/*
 * Extends the WinForms check box with a change flag and a value alias. The constructor forces
 * system flat style and hooks two of the control's own events. Any change of the checked state
 * sets HaveChanged, which stays true until a caller resets it. Enabling or disabling the box makes
 * it a tab stop only while it is enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Daldara.Common.Windows.Control
{
	public class IKCheckBox : System.Windows.Forms.CheckBox
	{
		private System.ComponentModel.Container components = null;		
		private bool _HaveChanged = false;

		public IKCheckBox()
		{
			InitializeComponent();

			// FlatStyle를 System으로 설정
			this.FlatStyle = System.Windows.Forms.FlatStyle.System;

			// Setting Checked or CValue in code to a different state also raises CheckedChanged,
			// so loading a value marks the box as changed unless HaveChanged is cleared
			// afterwards.
			this.CheckedChanged += new EventHandler(this.IKCheckBox_CheckedChanged);
			
			EnabledChanged +=new EventHandler(IKCheckBox_EnabledChanged);
		}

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

		[DefaultValue(false),
			Category("BizPeri Configuration"),
			Description("Get or Set whether the control checked."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			ReadOnly(true)]
		public bool CValue
		{
			get{return this.Checked;}
			set{this.Checked = value;}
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}


		#endregion
	
		#region Event Handler
		
		private void IKCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this._HaveChanged = true;
		}
		#endregion

		private void IKCheckBox_EnabledChanged(object sender, EventArgs e)
		{
            // A disabled box drops out of the Tab order, and enabling it again restores TabStop.
            this.TabStop = this.Enabled;

        }

	}
}
