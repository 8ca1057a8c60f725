namespace FenveLia.PelviNor.FA95Updater.Parser {
	/// <summary>
	/// S record parser
	/// </summary>
	class MotParser {
		/// <summary>
		/// Takes no arguments and keeps no state; constructing it reads nothing.
		/// </summary>
		public MotParser() { }
	}
}
