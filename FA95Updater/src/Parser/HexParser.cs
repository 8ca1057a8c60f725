namespace FenveLia.PelviNor.FA95Updater.Parser {
	/// <summary>
	/// Intel HEX parser
	/// </summary>
	class HexParser {
		/// <summary>
		/// Takes no arguments and keeps no state; constructing it reads nothing.
		/// </summary>
		public HexParser() { }
	}
}
