namespace VELVATEC.Roadsoft.Core.Plugins
{
    partial class PhotologTreeView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this._Tree = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // _Tree
            // 
            this._Tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Tree.FullRowSelect = true;
            this._Tree.HideSelection = false;
            this._Tree.Location = new System.Drawing.Point(0, 0);
            this._Tree.Name = "_Tree";
            this._Tree.Size = new System.Drawing.Size(267, 332);
            this._Tree.TabIndex = 0;
            this._Tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._Tree_AfterSelect);
            // 
            // PhotologTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Tree);
            this.Name = "PhotologTreeView";
            this.Size = new System.Drawing.Size(267, 332);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TreeView _Tree;
    }
}
