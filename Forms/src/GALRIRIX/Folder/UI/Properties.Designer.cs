using GALRIRIX.Common;

namespace GALRIRIX.Folder.UI
{
	partial class Properties
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        protected System.Windows.Forms.TextBox txtNote;
        private System.Windows.Forms.Label lNote;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblParentGroup;
        private System.Windows.Forms.LinkLabel lnkParentGroup;
        private System.Windows.Forms.Label lblFilters;
        private System.Windows.Forms.TextBox txtFilters;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnAddFilter;
        private System.Windows.Forms.Button btnClearFilter;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


        #region Windows Form Designer generated code

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			txtNote = new System.Windows.Forms.TextBox();
			lNote = new System.Windows.Forms.Label();
			lblName = new System.Windows.Forms.Label();
			txtName = new System.Windows.Forms.TextBox();
			btnClose = new System.Windows.Forms.Button();
			lblParentGroup = new System.Windows.Forms.Label();
			lnkParentGroup = new System.Windows.Forms.LinkLabel();
			lblFilters = new System.Windows.Forms.Label();
			txtFilters = new System.Windows.Forms.TextBox();
			btnOk = new System.Windows.Forms.Button();
			btnAddFilter = new System.Windows.Forms.Button();
			btnClearFilter = new System.Windows.Forms.Button();

			SuspendLayout();

			txtNote.AcceptsReturn = true;
			txtNote.AcceptsTab = true;
			txtNote.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			txtNote.Location = new System.Drawing.Point( 109, 71 );
			txtNote.MaxLength = 32000;
			txtNote.Multiline = true;
			txtNote.Name = "txtNote";
			txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			txtNote.Size = new System.Drawing.Size( 408, 96 );
			txtNote.TabIndex = 3;
			txtNote.WordWrap = false;

			lNote.AutoSize = true;
			lNote.FlatStyle = System.Windows.Forms.FlatStyle.System;
			lNote.Location = new System.Drawing.Point( 12, 74 );
			lNote.Name = "lNote";
			lNote.Size = new System.Drawing.Size( 60, 13 );
			lNote.TabIndex = 28;
			lNote.Text = "Описание:";

			lblName.AutoSize = true;
			lblName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			lblName.Location = new System.Drawing.Point( 12, 18 );
			lblName.Name = "lblName";
			lblName.Size = new System.Drawing.Size( 60, 13 );
			lblName.TabIndex = 26;
			lblName.Text = "Название:";

			txtName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			txtName.Location = new System.Drawing.Point( 109, 15 );
			txtName.MaxLength = 200;
			txtName.Name = "txtName";
			txtName.Size = new System.Drawing.Size( 408, 20 );
			txtName.TabIndex = 2;

			btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnClose.Location = new System.Drawing.Point( 401, 232 );
			btnClose.Name = "btnClose";
			btnClose.Size = new System.Drawing.Size( 116, 23 );
			btnClose.TabIndex = 1;
			btnClose.Text = "Отменить";
			btnClose.UseVisualStyleBackColor = true;

			lblParentGroup.AutoSize = true;
			lblParentGroup.Location = new System.Drawing.Point( 8, 45 );
			lblParentGroup.Name = "lblParentGroup";
			lblParentGroup.Size = new System.Drawing.Size( 83, 13 );
			lblParentGroup.TabIndex = 30;
			lblParentGroup.Text = "Входит в папку";

			lnkParentGroup.AutoSize = true;
			lnkParentGroup.Location = new System.Drawing.Point( 106, 45 );
			lnkParentGroup.Name = "lnkParentGroup";
			lnkParentGroup.Size = new System.Drawing.Size( 62, 13 );
			lnkParentGroup.TabIndex = 5;
			lnkParentGroup.TabStop = true;
			lnkParentGroup.Text = "ни в какую";

			lblFilters.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			lblFilters.AutoSize = true;
			lblFilters.Location = new System.Drawing.Point( 8, 177 );
			lblFilters.Name = "lblFilters";
			lblFilters.Size = new System.Drawing.Size( 95, 13 );
			lblFilters.TabIndex = 32;
			lblFilters.Text = "Условия фильра:";

			txtFilters.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
			txtFilters.Location = new System.Drawing.Point( 109, 173 );
			txtFilters.Multiline = true;
			txtFilters.Name = "txtFilters";
			txtFilters.ReadOnly = true;
			txtFilters.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			txtFilters.Size = new System.Drawing.Size( 286, 53 );
			txtFilters.TabIndex = 4;

			btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOk.Location = new System.Drawing.Point( 279, 232 );
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size( 116, 23 );
			btnOk.TabIndex = 0;
			btnOk.Text = "Сохранить";
			btnOk.UseVisualStyleBackColor = true;

			btnAddFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnAddFilter.Location = new System.Drawing.Point( 401, 174 );
			btnAddFilter.Name = "btnAddFilter";
			btnAddFilter.Size = new System.Drawing.Size( 116, 23 );
			btnAddFilter.TabIndex = 33;
			btnAddFilter.Text = "Добавить фильтр";
			btnAddFilter.UseVisualStyleBackColor = true;

			btnClearFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnClearFilter.Enabled = false;
			btnClearFilter.Location = new System.Drawing.Point( 401, 203 );
			btnClearFilter.Name = "btnClearFilter";
			btnClearFilter.Size = new System.Drawing.Size( 116, 23 );
			btnClearFilter.TabIndex = 34;
			btnClearFilter.Text = "Очистить фильтр";
			btnClearFilter.UseVisualStyleBackColor = true;
			btnClearFilter.Click += new System.EventHandler( btnClearFilter_Click );

			AcceptButton = btnOk;
			AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnClose;
			ClientSize = new System.Drawing.Size( 529, 267 );
			Controls.Add( btnClearFilter );
			Controls.Add( btnAddFilter );
			Controls.Add( btnOk );
			Controls.Add( txtFilters );
			Controls.Add( lblFilters );
			Controls.Add( lnkParentGroup );
			Controls.Add( lblParentGroup );
			Controls.Add( btnClose );
			Controls.Add( txtNote );
			Controls.Add( lNote );
			Controls.Add( lblName );
			Controls.Add( txtName );
			MinimumSize = new System.Drawing.Size( 431, 305 );
			Name = "Properties";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Свойства группы";
			Load += new System.EventHandler( Properties_Load );

			ResumeLayout( false );
			PerformLayout();
		}

        #endregion

    }
}
