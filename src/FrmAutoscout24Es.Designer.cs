namespace Obsalin
{
    partial class FrmAutoscout24Es
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Category = new System.Windows.Forms.ComboBox();
            this.LimitResults = new System.Windows.Forms.NumericUpDown();
            this.SaveToList = new System.Windows.Forms.ComboBox();
            this.BtnAddList = new System.Windows.Forms.Button();
            this.BtnRefreshList = new System.Windows.Forms.Button();
            this.BtnOtherOptions = new System.Windows.Forms.Button();
            this.BtnActions = new System.Windows.Forms.Button();
            this.BtnExportToExcel = new System.Windows.Forms.Button();
            this.BtnProses = new System.Windows.Forms.Button();
            this.BtnContinue = new System.Windows.Forms.Button();
            this.Progres = new System.Windows.Forms.ProgressBar();
            this.Waiting = new System.Windows.Forms.Label();
            this.TxtLog = new System.Windows.Forms.TextBox();
            this.Browser = new Obsalin.Shared.WebView2Browser();
            this.timerSaveSetting = new System.Windows.Forms.Timer(this.components);
            this.timerSaveToDb = new System.Windows.Forms.Timer(this.components);
            this.TimerWaiting = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.LimitResults)).BeginInit();
            this.SuspendLayout();
            // 
            // Category
            // 
            this.Category.Location = new System.Drawing.Point(12, 12);
            this.Category.Name = "Category";
            this.Category.Size = new System.Drawing.Size(150, 23);
            // 
            // LimitResults
            // 
            this.LimitResults.Location = new System.Drawing.Point(168, 12);
            this.LimitResults.Name = "LimitResults";
            this.LimitResults.Size = new System.Drawing.Size(60, 23);
            this.LimitResults.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // SaveToList
            // 
            this.SaveToList.Location = new System.Drawing.Point(234, 12);
            this.SaveToList.Name = "SaveToList";
            this.SaveToList.Size = new System.Drawing.Size(150, 23);
            // 
            // BtnAddList
            // 
            this.BtnAddList.Location = new System.Drawing.Point(390, 11);
            this.BtnAddList.Name = "BtnAddList";
            this.BtnAddList.Size = new System.Drawing.Size(75, 25);
            this.BtnAddList.Text = "Add list";
            // 
            // BtnRefreshList
            // 
            this.BtnRefreshList.Location = new System.Drawing.Point(471, 11);
            this.BtnRefreshList.Name = "BtnRefreshList";
            this.BtnRefreshList.Size = new System.Drawing.Size(75, 25);
            this.BtnRefreshList.Text = "Refresh";
            // 
            // BtnOtherOptions
            // 
            this.BtnOtherOptions.Location = new System.Drawing.Point(552, 11);
            this.BtnOtherOptions.Name = "BtnOtherOptions";
            this.BtnOtherOptions.Size = new System.Drawing.Size(75, 25);
            this.BtnOtherOptions.Text = "Options";
            // 
            // BtnActions
            // 
            this.BtnActions.Location = new System.Drawing.Point(633, 11);
            this.BtnActions.Name = "BtnActions";
            this.BtnActions.Size = new System.Drawing.Size(75, 25);
            this.BtnActions.Text = "Actions";
            // 
            // BtnExportToExcel
            // 
            this.BtnExportToExcel.Location = new System.Drawing.Point(795, 11);
            this.BtnExportToExcel.Name = "BtnExportToExcel";
            this.BtnExportToExcel.Size = new System.Drawing.Size(75, 25);
            this.BtnExportToExcel.Text = "Export";
            this.BtnExportToExcel.Visible = false;
            // 
            // BtnProses
            // 
            this.BtnProses.Location = new System.Drawing.Point(714, 11);
            this.BtnProses.Name = "BtnProses";
            this.BtnProses.Size = new System.Drawing.Size(75, 25);
            this.BtnProses.Click += new System.EventHandler(this.BtnProses_Click);
            // 
            // BtnContinue
            // 
            this.BtnContinue.Location = new System.Drawing.Point(795, 11);
            this.BtnContinue.Name = "BtnContinue";
            this.BtnContinue.Size = new System.Drawing.Size(75, 25);
            this.BtnContinue.Text = "Continue";
            this.BtnContinue.Visible = false;
            // 
            // Progres
            // 
            this.Progres.Location = new System.Drawing.Point(12, 42);
            this.Progres.Name = "Progres";
            this.Progres.Size = new System.Drawing.Size(696, 20);
            this.Progres.Visible = false;
            // 
            // Waiting
            // 
            this.Waiting.AutoSize = true;
            this.Waiting.Location = new System.Drawing.Point(714, 45);
            this.Waiting.Name = "Waiting";
            this.Waiting.Visible = false;
            // 
            // TxtLog
            // 
            this.TxtLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.TxtLog.Location = new System.Drawing.Point(12, 68);
            this.TxtLog.Multiline = true;
            this.TxtLog.Name = "TxtLog";
            this.TxtLog.ReadOnly = true;
            this.TxtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtLog.Size = new System.Drawing.Size(340, 520);
            // 
            // Browser
            // 
            this.Browser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Browser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Browser.Location = new System.Drawing.Point(358, 68);
            this.Browser.Name = "Browser";
            this.Browser.Size = new System.Drawing.Size(530, 520);
            // 
            // timerSaveSetting
            // 
            this.timerSaveSetting.Interval = 60000;
            this.timerSaveSetting.Tick += new System.EventHandler(this.timerSaveSetting_Tick);
            // 
            // TimerWaiting
            // 
            this.TimerWaiting.Interval = 1000;
            this.TimerWaiting.Tick += new System.EventHandler(this.TimerWaiting_Tick);
            // 
            // FrmAutoscout24Es
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.Category);
            this.Controls.Add(this.LimitResults);
            this.Controls.Add(this.SaveToList);
            this.Controls.Add(this.BtnAddList);
            this.Controls.Add(this.BtnRefreshList);
            this.Controls.Add(this.BtnOtherOptions);
            this.Controls.Add(this.BtnActions);
            this.Controls.Add(this.BtnExportToExcel);
            this.Controls.Add(this.BtnProses);
            this.Controls.Add(this.BtnContinue);
            this.Controls.Add(this.Progres);
            this.Controls.Add(this.Waiting);
            this.Controls.Add(this.TxtLog);
            this.Controls.Add(this.Browser);
            this.Name = "FrmAutoscout24Es";
            this.Text = "Autoscout24Es";
            this.Load += new System.EventHandler(this.FrmAutoscout24Es_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LimitResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.ComboBox Category;
        internal System.Windows.Forms.NumericUpDown LimitResults;
        internal System.Windows.Forms.ComboBox SaveToList;
        internal System.Windows.Forms.Button BtnAddList;
        internal System.Windows.Forms.Button BtnRefreshList;
        internal System.Windows.Forms.Button BtnOtherOptions;
        internal System.Windows.Forms.Button BtnActions;
        internal System.Windows.Forms.Button BtnExportToExcel;
        internal System.Windows.Forms.Button BtnProses;
        internal System.Windows.Forms.Button BtnContinue;
        internal System.Windows.Forms.ProgressBar Progres;
        internal System.Windows.Forms.Label Waiting;
        internal System.Windows.Forms.TextBox TxtLog;
        internal Obsalin.Shared.WebView2Browser Browser;
        internal System.Windows.Forms.Timer timerSaveSetting;
        internal System.Windows.Forms.Timer timerSaveToDb;
        internal System.Windows.Forms.Timer TimerWaiting;
    }
}
