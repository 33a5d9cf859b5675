/*
 * Extends the WinForms date-time picker with a change flag, a nullable value accessor and two
 * events of its own. ValueChanged is relayed as ValuesChanged and sets HaveChanged. When the check
 * box is shown, CValue maps an unchecked state to DBNull.Value, and maps DBNull or any non-date
 * input to an unchecked state. After each left button press, WndProc compares Checked with the
 * last state it reported and raises CheckedChanged when they differ. Disabling the control also
 * removes it from the Tab order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Daldara.Common.Windows.Control{
	/// <summary>
	/// IKDateTimePicker에 대한 요약 설명입니다.
	/// </summary>
	public class IKDateTimePicker : System.Windows.Forms.DateTimePicker{

		private const int WM_LBUTTONDOWN = 0x0201;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// This is the baseline that WndProc compares against. CValue resyncs it, so changes made
		/// in code are not reported as clicks.
		/// </summary>
		private bool _bReportedChecked = true; // 마지막으로 알린 체크 상태 (Checked starts true)

		public event System.EventHandler ValuesChanged; // 데이터 값 변경을 반화

		[Description("Occurs when the contol's CheckBox checked state changs.")] 
		public event System.EventHandler CheckedChanged; // 체크박스 변화를 반환

		private bool _HaveChanged = false;

		public IKDateTimePicker(){

			InitializeComponent();

			ValueChanged +=new System.EventHandler(this.IKDateTimePicker_ValueChanged);

			DropDown +=new EventHandler(this.IKDateTimePicker_DropDown);

			Leave +=new EventHandler(this.IKDateTimePicker_Leave);
		
			EnabledChanged +=new EventHandler(IKDateTimePicker_EnabledChanged);

		}

		[DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		ReadOnly(true),
		Description("Get or Set whether the control changed."),
		Category("BizPeri Configuration")]
		public bool HaveChanged{	
			get{return _HaveChanged;}
			set{_HaveChanged = value;}
		}

		[DefaultValue(false),
		Description("Get or Set DateTime."),
		ReadOnly(true),
		Category("BizPeri Configuration"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CValue{
			get{   
				// With the box shown but unchecked, the displayed date is not treated as a value.
				// Without a check box, the date is always returned.
				if(this.ShowCheckBox && !this.Checked)  return DBNull.Value;
				return this.Value;
			}

			set{       
				if(this.ShowCheckBox)
				{
					if(value is System.DateTime)
					{
						this.Value = (DateTime)value;
						this.Checked = true;
					}
					else
					{
						// Non-date input such as DBNull, null or a string resets Value to the
						// current date, and the sequence of assignments leaves the box unchecked.
						this.Value = DateTime.Now;
						this.Checked = true;
						this.Checked = false;
					}
					
					// Resyncing the baseline here keeps WndProc from later reporting this
					// programmatic change as a user click.
					this._bReportedChecked = this.Checked;
					this.Invalidate();
					return;
				}
				else if(value is System.DateTime)
				{
					// Without a check box, non-date input is ignored and the current date stays in
					// place.
					this.Value = (DateTime)value;
				}
			}
		}

		#region Basic Method

		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion

		protected override void OnPaint(PaintEventArgs pe){
			base.OnPaint (pe);
		}

		#region Event Handler
		private void IKDateTimePicker_ValueChanged(object sender, System.EventArgs e){
			
			//강제로  ValueChnagd Event 처리되지 않도록 방지[2004-03-18]
			this.ValueChanged -= new System.EventHandler(this.IKDateTimePicker_ValueChanged);
			
			if(ValuesChanged != null)
				this.ValuesChanged(sender,e);

			this.ValueChanged +=new System.EventHandler(this.IKDateTimePicker_ValueChanged);

			_HaveChanged = true;
		}
		
		private void IKDateTimePicker_DropDown(object sender, EventArgs e){

		}

		
		private void IKDateTimePicker_Leave(object sender, EventArgs e){
		}

		private void IKDateTimePicker_EnabledChanged(object sender, EventArgs e)
		{
			// A disabled picker leaves the Tab order.
			this.TabStop = this.Enabled;
		}
		
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc (ref m);
			
			// This runs after the base handling, so Checked already reflects the click. Only left
			// button presses are examined.
			if(m.Msg != WM_LBUTTONDOWN)return;


			if(ShowCheckBox == true && _bReportedChecked != Checked)
			{
				if(this.CheckedChanged != null)
				{
					// The sender is the picker and the event args are null. The baseline advances
					// only inside this branch, so with no subscriber attached the difference
					// persists until one is.
					this.CheckedChanged(this, null);
					this._bReportedChecked = Checked;
				}
			}

		}
		#endregion
	}
}
