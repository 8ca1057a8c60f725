namespace FenveLia.PelviNor.FA95Updater {
	/// <summary>
	/// Every member returns a fixed value, so all instances describe the same option.
	/// </summary>
	public class FA95DEEInfo : IOptionInformation 
	{
		#region IOptionInformation メンバ
		/// <summary>
		/// Gets the name of the option.
		/// </summary>
		/// <value>
		/// The name of the option.
		/// </value>
		public string OptionName
		{
			get { return "FA-95D-D/DE-E"; }
		}
  
		/// <summary>
		/// Gets the targets.
		/// </summary>
		/// <value>
		/// The targets.
		/// </value>
		public FenveLia.TargetType[] Targets
		{
			// A new array is built on each read, so changes a caller makes never reach later
			// reads.
			get { return new FenveLia.TargetType[]{FenveLia.TargetType.Algo}; }
		}
		/// <summary>
		/// Gets the magic number.
		/// </summary>
		/// <value>
		/// The magic number.
		/// </value>
		public int MagicNumber
		{
			get { return 0x44452D45; } // DE-E
		}
		/// <summary>
		/// Gets the file prefix.
		/// </summary>
		/// <value>
		/// The file prefix.
		/// </value>
		public string FilePrefix
		{
			get { return "FA95DD"; }
		}

		#endregion
	}
}
