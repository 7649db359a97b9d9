namespace AddinExpress.AddIns.Templates
{
	/// <summary>What the About and trial forms show of the product and its licence.</summary>
	public class RegistratorInfo
	{
		public RegistratorInfo(string productName, string supportMail, string homePage, string buyPage, string version, string helpFile, object licence)
		{
			this.ProductName = productName;
			this.SupportMail = supportMail;
			this.HomePage = homePage;
			this.BuyPage = buyPage;
			this.Version = version;
			this.Licence = licence;
		}

		public string ProductName { get; }
		public string SupportMail { get; }
		public string HomePage { get; }
		public string BuyPage { get; }
		public string Version { get; }
		public object Licence { get; }
	}
}
