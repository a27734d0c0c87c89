/*
 * Shows a dialog listing signal entries from a text file for the owner's device type, lets the
 * user search and pick one, and writes the chosen address back to the owning DeviceControl. The
 * constructor saves the owner's address and then calls ControlInitialize. ControlInitialize reads
 * the lines between the device type's start and end markers into the list box and preselects the
 * entry matching the current address. That selection fires lb_SelectedIndexChange, which rewrites
 * the owner's address and repaints the owner. Select, double-click and AcceptButton all go through
 * that handler, Cancel restores the saved address, and both paths clear DeviceControl.SignalFlag
 * before closing. Resizing moves the buttons and stretches the list by the change in form size.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms; 
using System.Reflection;
using System.Resources;

namespace BradeVel.Drivers.OMR_CMPW
{
	/// <summary>
	/// SignalName에 대한 요약 설명입니다.
	/// </summary>
	public class SignalName : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lbSignalName;
		private System.Windows.Forms.TextBox tbSearch;
		private System.Windows.Forms.Button btSearch;
		private System.Windows.Forms.Button btSelect;
		private System.Windows.Forms.Button btCancle;
		private string oldstrAddress;
		/// <summary>
		/// Form size at the last layout pass; ReferenceSizeChange moves controls by the difference
		/// from these values and then updates them.
		/// </summary>
		private int iWindowWidth;
		private int iWindowHeight;
		/// <summary>
		/// Designed gap between the bottom of the list box and the Select button; resizing never
		/// lets the list box grow into this gap.
		/// </summary>
		private int iFixedDistance;
		private ResourceManager m_resxString;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set once loading succeeds so that the next form Paint scrolls the selected entry to the
		/// top a single time.
		/// </summary>
		private bool bPaint;

		private DeviceControl deviceControl;

		public SignalName (DeviceControl owner)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent ();
			deviceControl = owner;
			// Save the address before ControlInitialize, because its initial selection fires
			// SelectedIndexChanged, which overwrites deviceControl.strAddress; cancelling restores
			// this saved value.
			oldstrAddress = deviceControl.strAddress;

			m_resxString = new ResourceManager ("BradeVel.Drivers.OMR_CMPW.String", Assembly.GetExecutingAssembly());   
			// ControlInitialize reads deviceControl, so it must run after the owner is stored.
			ControlInitialize ();
		}

		/// <summary>
		/// 사용된 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메소드입니다.
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(SignalName));
			this.lbSignalName = new System.Windows.Forms.ListBox();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.btSearch = new System.Windows.Forms.Button();
			this.btSelect = new System.Windows.Forms.Button();
			this.btCancle = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbSignalName
			// 
			this.lbSignalName.AccessibleDescription = ((string)(resources.GetObject("lbSignalName.AccessibleDescription")));
			this.lbSignalName.AccessibleName = ((string)(resources.GetObject("lbSignalName.AccessibleName")));
			this.lbSignalName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSignalName.Anchor")));
			this.lbSignalName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lbSignalName.BackgroundImage")));
			this.lbSignalName.ColumnWidth = ((int)(resources.GetObject("lbSignalName.ColumnWidth")));
			this.lbSignalName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSignalName.Dock")));
			this.lbSignalName.Enabled = ((bool)(resources.GetObject("lbSignalName.Enabled")));
			this.lbSignalName.Font = ((System.Drawing.Font)(resources.GetObject("lbSignalName.Font")));
			this.lbSignalName.HorizontalExtent = ((int)(resources.GetObject("lbSignalName.HorizontalExtent")));
			this.lbSignalName.HorizontalScrollbar = ((bool)(resources.GetObject("lbSignalName.HorizontalScrollbar")));
			this.lbSignalName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSignalName.ImeMode")));
			this.lbSignalName.IntegralHeight = ((bool)(resources.GetObject("lbSignalName.IntegralHeight")));
			this.lbSignalName.ItemHeight = ((int)(resources.GetObject("lbSignalName.ItemHeight")));
			this.lbSignalName.Location = ((System.Drawing.Point)(resources.GetObject("lbSignalName.Location")));
			this.lbSignalName.Name = "lbSignalName";
			this.lbSignalName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSignalName.RightToLeft")));
			this.lbSignalName.ScrollAlwaysVisible = ((bool)(resources.GetObject("lbSignalName.ScrollAlwaysVisible")));
			this.lbSignalName.Size = ((System.Drawing.Size)(resources.GetObject("lbSignalName.Size")));
			this.lbSignalName.TabIndex = ((int)(resources.GetObject("lbSignalName.TabIndex")));
			this.lbSignalName.Visible = ((bool)(resources.GetObject("lbSignalName.Visible")));
			this.lbSignalName.DoubleClick += new System.EventHandler(this.lb_DoubleClick);
			this.lbSignalName.SelectedIndexChanged += new System.EventHandler(this.lb_SelectedIndexChange);
			// 
			// tbSearch
			// 
			this.tbSearch.AccessibleDescription = ((string)(resources.GetObject("tbSearch.AccessibleDescription")));
			this.tbSearch.AccessibleName = ((string)(resources.GetObject("tbSearch.AccessibleName")));
			this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbSearch.Anchor")));
			this.tbSearch.AutoSize = ((bool)(resources.GetObject("tbSearch.AutoSize")));
			this.tbSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbSearch.BackgroundImage")));
			this.tbSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbSearch.Dock")));
			this.tbSearch.Enabled = ((bool)(resources.GetObject("tbSearch.Enabled")));
			this.tbSearch.Font = ((System.Drawing.Font)(resources.GetObject("tbSearch.Font")));
			this.tbSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbSearch.ImeMode")));
			this.tbSearch.Location = ((System.Drawing.Point)(resources.GetObject("tbSearch.Location")));
			this.tbSearch.MaxLength = ((int)(resources.GetObject("tbSearch.MaxLength")));
			this.tbSearch.Multiline = ((bool)(resources.GetObject("tbSearch.Multiline")));
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.PasswordChar = ((char)(resources.GetObject("tbSearch.PasswordChar")));
			this.tbSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbSearch.RightToLeft")));
			this.tbSearch.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tbSearch.ScrollBars")));
			this.tbSearch.Size = ((System.Drawing.Size)(resources.GetObject("tbSearch.Size")));
			this.tbSearch.TabIndex = ((int)(resources.GetObject("tbSearch.TabIndex")));
			this.tbSearch.Text = resources.GetString("tbSearch.Text");
			this.tbSearch.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tbSearch.TextAlign")));
			this.tbSearch.Visible = ((bool)(resources.GetObject("tbSearch.Visible")));
			this.tbSearch.WordWrap = ((bool)(resources.GetObject("tbSearch.WordWrap")));
			this.tbSearch.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbSearch_PreviewKeyDown);
			this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
			// 
			// btSearch
			// 
			this.btSearch.AccessibleDescription = ((string)(resources.GetObject("btSearch.AccessibleDescription")));
			this.btSearch.AccessibleName = ((string)(resources.GetObject("btSearch.AccessibleName")));
			this.btSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSearch.Anchor")));
			this.btSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSearch.BackgroundImage")));
			this.btSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSearch.Dock")));
			this.btSearch.Enabled = ((bool)(resources.GetObject("btSearch.Enabled")));
			this.btSearch.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSearch.FlatStyle")));
			this.btSearch.Font = ((System.Drawing.Font)(resources.GetObject("btSearch.Font")));
			this.btSearch.Image = ((System.Drawing.Image)(resources.GetObject("btSearch.Image")));
			this.btSearch.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.ImageAlign")));
			this.btSearch.ImageIndex = ((int)(resources.GetObject("btSearch.ImageIndex")));
			this.btSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSearch.ImeMode")));
			this.btSearch.Location = ((System.Drawing.Point)(resources.GetObject("btSearch.Location")));
			this.btSearch.Name = "btSearch";
			this.btSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSearch.RightToLeft")));
			this.btSearch.Size = ((System.Drawing.Size)(resources.GetObject("btSearch.Size")));
			this.btSearch.TabIndex = ((int)(resources.GetObject("btSearch.TabIndex")));
			this.btSearch.Text = resources.GetString("btSearch.Text");
			this.btSearch.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.TextAlign")));
			this.btSearch.Visible = ((bool)(resources.GetObject("btSearch.Visible")));
			this.btSearch.Click += new System.EventHandler(this.btSearch_Click);
			// 
			// btSelect
			// 
			this.btSelect.AccessibleDescription = ((string)(resources.GetObject("btSelect.AccessibleDescription")));
			this.btSelect.AccessibleName = ((string)(resources.GetObject("btSelect.AccessibleName")));
			this.btSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSelect.Anchor")));
			this.btSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSelect.BackgroundImage")));
			this.btSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSelect.Dock")));
			this.btSelect.Enabled = ((bool)(resources.GetObject("btSelect.Enabled")));
			this.btSelect.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSelect.FlatStyle")));
			this.btSelect.Font = ((System.Drawing.Font)(resources.GetObject("btSelect.Font")));
			this.btSelect.Image = ((System.Drawing.Image)(resources.GetObject("btSelect.Image")));
			this.btSelect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.ImageAlign")));
			this.btSelect.ImageIndex = ((int)(resources.GetObject("btSelect.ImageIndex")));
			this.btSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSelect.ImeMode")));
			this.btSelect.Location = ((System.Drawing.Point)(resources.GetObject("btSelect.Location")));
			this.btSelect.Name = "btSelect";
			this.btSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSelect.RightToLeft")));
			this.btSelect.Size = ((System.Drawing.Size)(resources.GetObject("btSelect.Size")));
			this.btSelect.TabIndex = ((int)(resources.GetObject("btSelect.TabIndex")));
			this.btSelect.Text = resources.GetString("btSelect.Text");
			this.btSelect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.TextAlign")));
			this.btSelect.Visible = ((bool)(resources.GetObject("btSelect.Visible")));
			this.btSelect.Click += new System.EventHandler(this.btSelect_Click);
			// 
			// btCancle
			// 
			this.btCancle.AccessibleDescription = ((string)(resources.GetObject("btCancle.AccessibleDescription")));
			this.btCancle.AccessibleName = ((string)(resources.GetObject("btCancle.AccessibleName")));
			this.btCancle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btCancle.Anchor")));
			this.btCancle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btCancle.BackgroundImage")));
			this.btCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btCancle.Dock")));
			this.btCancle.Enabled = ((bool)(resources.GetObject("btCancle.Enabled")));
			this.btCancle.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btCancle.FlatStyle")));
			this.btCancle.Font = ((System.Drawing.Font)(resources.GetObject("btCancle.Font")));
			this.btCancle.Image = ((System.Drawing.Image)(resources.GetObject("btCancle.Image")));
			this.btCancle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancle.ImageAlign")));
			this.btCancle.ImageIndex = ((int)(resources.GetObject("btCancle.ImageIndex")));
			this.btCancle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btCancle.ImeMode")));
			this.btCancle.Location = ((System.Drawing.Point)(resources.GetObject("btCancle.Location")));
			this.btCancle.Name = "btCancle";
			this.btCancle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btCancle.RightToLeft")));
			this.btCancle.Size = ((System.Drawing.Size)(resources.GetObject("btCancle.Size")));
			this.btCancle.TabIndex = ((int)(resources.GetObject("btCancle.TabIndex")));
			this.btCancle.Text = resources.GetString("btCancle.Text");
			this.btCancle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancle.TextAlign")));
			this.btCancle.Visible = ((bool)(resources.GetObject("btCancle.Visible")));
			this.btCancle.Click += new System.EventHandler(this.btCancle_Click);
			// 
			// SignalName
			// 
			this.AcceptButton = this.btSelect;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btCancle;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.btCancle);
			this.Controls.Add(this.btSelect);
			this.Controls.Add(this.btSearch);
			this.Controls.Add(this.tbSearch);
			this.Controls.Add(this.lbSignalName);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "SignalName";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.SizeChanged += new System.EventHandler(this.ReferenceSizeChange);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.lbSignalName_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		public void ControlInitialize()
		{
			// 윈도우의 크기값을 주기억장치에 저장한다.
			iWindowWidth = this.Width;
			iWindowHeight = this.Height;

			// 리스트 박스와 적용버튼 사이의 거리를 기억한다.
			Point pLBSignalName = lbSignalName.Location;
			Point pBtSelect = btSelect.Location;
			// Example: a list box at Y=10 with height 200 and Select at Y=230 gives a gap of 20.
			iFixedDistance = pBtSelect.Y - pLBSignalName.Y - lbSignalName.Height;

			// 파일을 읽어와서 리스트 박스에 표현한다.
			try
			{
				// Any exception while opening, reading or selecting lands in the empty catch
				// below, leaving the list with whatever was added so far and bPaint unset.
				StreamReader objSR = File.OpenText(deviceControl.path);
				string strLine;
                string strStart = null, strEnd = null;
                int i, j, k;

				// 신호명을 읽기 시작할 시그날을 설정한다.
                switch (deviceControl.strDeviceType)
                {
                    case "C0":
                        if (deviceControl.BitFlag == true)
                        {
                            strStart = "[C0-SigData]-B"; strEnd = "[C0-SigDataEnd]-B";
                        }
                        else
                        {
                            strStart = "[C0-SigData]"; strEnd = "[C0-SigDataEnd]";
                        }
                        break;
                    case "C1":
                        strStart = "[C1-SigData]"; strEnd = "[C1-SigDataEnd]"; break;
                    case "C3":
                        strStart = "[C3-SigData]"; strEnd = "[C3-SigDataEnd]"; break;
                    case "C4":
                        strStart = "[C4-SigData]"; strEnd = "[C4-SigDataEnd]"; break;
                    case "C5":
                        strStart = "[C5-SigData]"; strEnd = "[C5-SigDataEnd]"; break;
                    case "C6":
                        strStart = "[C6-SigData]"; strEnd = "[C6-SigDataEnd]"; break;
                    case "C7":
                        strStart = "[C7-SigData]"; strEnd = "[C7-SigDataEnd]"; break;
                    case "C8":
                        strStart = "[C8-SigData]"; strEnd = "[C8-SigDataEnd]"; break;
                    case "C9":
                        strStart = "[C9-SigData]"; strEnd = "[C9-SigDataEnd]"; break;
                    case "CA":
                        strStart = "[CA-SigData]"; strEnd = "[CA-SigDataEnd]"; break;
                    case "CB":
                        strStart = "[CB-SigData]"; strEnd = "[CB-SigDataEnd]"; break;
                    case "CC":
                        strStart = "[CC-SigData]"; strEnd = "[CC-SigDataEnd]"; break;
                    case "CD":
                        strStart = "[CD-SigData]"; strEnd = "[CD-SigDataEnd]"; break;
                    case "CE":
                        strStart = "[CE-SigData]"; strEnd = "[CE-SigDataEnd]"; break;
                    case "CF":
                        strStart = "[CF-SigData]"; strEnd = "[CF-SigDataEnd]"; break;
                    case "D0":
                        strStart = "[D0-SigData]"; strEnd = "[D0-SigDataEnd]"; break;
                    case "D1":
                        strStart = "[D1-SigData]"; strEnd = "[D1-SigDataEnd]"; break;
                    case "D2":
                        strStart = "[D2-SigData]"; strEnd = "[D2-SigDataEnd]"; break;
                    case "D3":
                        strStart = "[D3-SigData]"; strEnd = "[D3-SigDataEnd]"; break;
                    case "A":
                        strStart = "[A-SigData]"; strEnd = "[A-SigDataEnd]"; break;
                    default:
                        break;
                }
                
                while ((strLine = objSR.ReadLine()) != strStart && strLine != null) ;

                // Without an end marker the lines up to the end of the file are listed.
                while ((strLine = objSR.ReadLine()) != strEnd && strLine != null)
				{
                    // For each tab, appends two spaces per column left to the next multiple of 9
                    // counted from the previous tab; the tabs stay in the line and the spaces go
                    // at its end. Example: a tab at index 7 with j=0 gives k=2, so four spaces are
                    // appended.
                    j = 0;
                    while ((i = strLine.IndexOf("\t", j)) >= 0)
                    {
                        for (k = 9 - ((i - j) % 9); k > 0; k--)
                            strLine += "  ";
                        j = i + 1;
                    }
					lbSignalName.Items.Add(strLine);  
				} 

				objSR.Close();

				// 강제로 스크롤 바가 자동으로 정위치를 찾게하기위한 방법
				string strSearchKeyWord = deviceControl.strAddress;
				if( deviceControl.BitFlag == true ) //bit타입이면
				{
                    // Bit addresses drop their last three characters, so "0010.05" becomes "0010",
                    // except for C0 when the fourth character is "1", where the full address is
                    // kept. The device type is then prefixed to give a keyword like "C10010" that
                    // matches the start of a list line.
                    if (deviceControl.strDeviceType != "C0" || strSearchKeyWord.Substring(3, 1) != "1")
    					strSearchKeyWord = strSearchKeyWord.Substring(0, strSearchKeyWord.Length - 3);
				}

                strSearchKeyWord = deviceControl.strDeviceType + strSearchKeyWord;

				// bInit true searches from the first entry, so the first line containing the
				// keyword anywhere is selected.
				if( SearchIdentifer(strSearchKeyWord, true) == false ) //일치하는 것이 없으면
                    lbSignalName.SelectedIndex = 0;

				// Paint 이밴트에 정위치를 잡아주기위한 bool 형 변수를 켜둔다.
				bPaint = true;
			}
			catch
			{
			}
		}

		private void lb_SelectedIndexChange(object sender, System.EventArgs e)
		{
            // An empty list has no selection, and Select then leaves the address as it is.
            if (lbSignalName.SelectedItem == null)
                return;
            string strLine = lbSignalName.SelectedItem.ToString();
			// Addresses come from fixed columns: four characters after a two-character type
			// prefix, or after the one-character prefix of type A. A bit line with "." at index 6,
			// such as "C10010.03 ...", yields "0010.03", and a bit line without it gets ".00"
			// appended.
			string strAddress = strLine.Substring(2, 4);

            if (deviceControl.strDeviceType == "A")
                strAddress = strLine.Substring(1, 4);

			if( deviceControl.BitFlag != false ) //bit타입이라면
            {
                if (strLine.Substring(6, 1) == ".")
                    strAddress = strLine.Substring(2, 7);
                else
                    strAddress = strAddress + ".00";
            }

			deviceControl.strAddress = strAddress;

			// Invalidate followed by Update repaints the owner at once, so it previews each
			// selection while the dialog is open.
			deviceControl.Invalidate();
			deviceControl.Update();

  		}

		void btSelect_Click(object sender, System.EventArgs e)
		{
			// Re-applies the selected entry to the owner before closing, whether or not a change
			// event fired.
			lb_SelectedIndexChange (sender, e);
			DeviceControl.SignalFlag = false;
			Close ();
		}

		private void btSearch_Click(object sender, System.EventArgs e)
		{
			// The search starts after the current selection, so pressing Search again with the
			// same text steps to the next match and wraps to the top.
			if( tbSearch.Text.Length != 0 )
			{
				bool bFlag = SearchIdentifer(tbSearch.Text, false);
				if( bFlag == false )
				{
					MessageBox.Show(this, m_resxString.GetString("SearchNone"), 
                        m_resxString.GetString("TitleInfo"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				MessageBox.Show(this, m_resxString.GetString("WarnInput"), 
					m_resxString.GetString("TitleWarn"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void btCancle_Click(object sender, System.EventArgs e)
		{
			// Undoes every preview written by lb_SelectedIndexChange while the dialog was open.
			deviceControl.strAddress = oldstrAddress;
			deviceControl.Invalidate();
			deviceControl.Update();
			DeviceControl.SignalFlag = false;
			Close ();
		}

		private void tbSearch_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			// Enter in the search box searches; the form's AcceptButton (Select) would take it first.
			if( e.KeyCode == Keys.Return )
				e.IsInputKey = true;
		}

		private void tbSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == Keys.Return )
			{
				btSearch_Click(sender, e);
			}
		}

		private void lb_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// A double-click below the last item gives index -1 from IndexFromPoint and is
				// ignored.
				Point pTemp = lbSignalName.PointToClient(Control.MousePosition);
				if( lbSignalName.IndexFromPoint(pTemp) != -1 )
				{
					btSelect_Click(sender, e);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Case-insensitive substring search from just after index, wrapping to the start; i counts
		/// the items examined so the loop ends once every item has been checked. Example: 5 items,
		/// selection at 3, no match: the first pass checks item 4 (i=1), then index=-1 and items 0
		/// to 4 are checked (i=6), and 6&lt;5 fails, so the method returns false. An empty list
		/// returns false at once.
		/// </summary>
		private bool SearchIdentifer(string strKeyWord, bool bInit)
		{
			int i = 0, index = -1;
			string strLine;
			if( bInit == false )
            {
				index = lbSignalName.SelectedIndex;
            }
            
			do
			{
                for (int j = index + 1; j < lbSignalName.Items.Count; j++)
                {
                    ++i;
                    strLine = lbSignalName.Items[j].ToString();
                    strLine = strLine.ToUpper();
                    strKeyWord = strKeyWord.ToUpper();
                    if (strLine.IndexOf(strKeyWord) != -1)
                    {
                        lbSignalName.SetSelected(j, true);
                        // Selecting here raises SelectedIndexChanged, which updates
                        // deviceControl.strAddress.
                        lbSignalName.SelectedIndex = j;
                        return true;
                    }
                }
                index = -1;
			}while(i < lbSignalName.Items.Count);

			return false;
		}

		private void lbSignalName_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if( bPaint != false )
			{
				// Runs on the form's Paint; later paints leave the scroll position to the user.
				lbSignalName.TopIndex = lbSignalName.SelectedIndex;
				bPaint = false;
			}
		}

		private void ReferenceSizeChange(object sender, System.EventArgs e)
		{
			// 창의 시작위치값을 저장함.
			Point pWindowLocation = this.Location;

			// 윈도우 조절시에 각 버튼에 영향을 주어 버튼의 위치를 조정시킨다.
			Point pci = tbSearch.Location;
			// The window Location terms cancel, so each control moves by the change in form size
			// since the last call. Example: the form grows from 300 to 340 high, so tbSearch and
			// btSelect move down 40, while btSearch and btCancle also move right by the change in
			// width.
			Point pLocation = new Point(pWindowLocation.X + pci.X - pWindowLocation.X,
				pWindowLocation.Y + pci.Y - pWindowLocation.Y + this.Height - iWindowHeight);
			tbSearch.Location = pLocation;

			pci = btSelect.Location;
			pLocation = new Point(pWindowLocation.X + pci.X - pWindowLocation.X, 
				pWindowLocation.Y + pci.Y - pWindowLocation.Y + this.Height - iWindowHeight);
			btSelect.Location = pLocation;

			pci = btSearch.Location;
			pLocation = new Point(pWindowLocation.X + pci.X - pWindowLocation.X + 
				this.Width - iWindowWidth, pWindowLocation.Y + pci.Y - pWindowLocation.Y
				+ this.Height - iWindowHeight);
			btSearch.Location = pLocation;

			pci = btCancle.Location;
			pLocation = new Point(pWindowLocation.X + pci.X - pWindowLocation.X 
				+ this.Width - iWindowWidth, pWindowLocation.Y + pci.Y - pWindowLocation.Y
				+ this.Height - iWindowHeight);
			btCancle.Location = pLocation;

			// 리스트 박스 크기도 조정한다.
			lbSignalName.Width = lbSignalName.Width + this.Width - iWindowWidth;
			lbSignalName.Height = lbSignalName.Height + this.Height - iWindowHeight;

			// 일정부분 단 이하가 되지 않도록 리스트 박스 세로 길이를 조정한다.
			Point pLBSignalName = lbSignalName.Location;
			Point pBtSelect = btSelect.Location;
			int iVariableDistance = pBtSelect.Y - pLBSignalName.Y - lbSignalName.Height;
			// If the list box would reach into the designed gap above Select, its height is cut
			// back to restore that gap.
			if( iVariableDistance < iFixedDistance )
				lbSignalName.Height = pBtSelect.Y - pLBSignalName.Y - iFixedDistance;

			// Stores the new size so the next resize is measured from it.
			iWindowWidth = this.Width;
			iWindowHeight = this.Height;
			this.Invalidate();
		}
	}
}
