// Stand-in for the licensing component (AdxCMRThread). It always refuses: the copy is neither
// registered nor activated, no trial days are left and activation fails. Nothing can set it otherwise.
namespace AdxCMRThread
{
	public class CMRThreadClass
	{
		/// <summary>Opens the licence record of a product key.</summary>
		public void Method1(string key, string prefix)
		{
		}

		/// <summary>Activation: always fails.</summary>
		public bool Method2(string productName, string helpFile, string hostName)
		{
			return false;
		}

		/// <summary>Closes the licence record.</summary>
		public void Method3()
		{
		}

		public bool Property3 => false;
		public bool Property4 => false;
		public int Property7 => 0;
	}
}
