namespace NORROTO
{
	partial class FormGroupTree
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TreeView tree;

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
			btnOK = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			tree = new System.Windows.Forms.TreeView();

			SuspendLayout();

			btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOK.Location = new System.Drawing.Point( 178, 267 );
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size( 89, 23 );
			btnOK.TabIndex = 1;
			btnOK.Text = "Выбрать";
			btnOK.UseVisualStyleBackColor = true;

			btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point( 273, 267 );
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size( 89, 23 );
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Отмена";
			btnCancel.UseVisualStyleBackColor = true;

			tree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			tree.Location = new System.Drawing.Point( 12, 12 );
			tree.Name = "tree";
			tree.ShowLines = false;
			tree.Size = new System.Drawing.Size( 350, 249 );
			tree.TabIndex = 3;
			tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( tree_AfterSelect );

			AcceptButton = btnOK;
			AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size( 374, 302 );
			Controls.Add( tree );
			Controls.Add( btnCancel );
			Controls.Add( btnOK );
			Name = "FormGroupTree";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Выбор папки для перемещения";

			ResumeLayout( false );
		}

		#endregion

	}
}
