namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
	public partial class ModelComparisonForm
	{
		public enum LocatedAt
		{
			TopLeft,
			TopCenter,
			TopRight,
			MiddleLeft,
			MiddleCenter,
			MiddleRight,
			BottomLeft,
			BottomCenter,
			BottomRight
		}

		public enum RelativelyLocated
		{
			Within,
			Without
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ModelComparisonForm
			// 
			this.ClientSize = new System.Drawing.Size(284, 261);
			this.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.Name = "ModelComparisonForm";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
