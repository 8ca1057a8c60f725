namespace FenveLia {
	/// <summary>
	/// Describes an option board; the updater lists each public class that implements it.
	/// </summary>
	public interface IOptionInformation {
		string OptionName { get; }
		TargetType[] Targets { get; }
		int MagicNumber { get; }
		string FilePrefix { get; }
	}

	/// <summary>
	/// Data is the DSP software (AIS), Algo the FPGA (POF).
	/// </summary>
	public enum TargetType {
		None,
		Data,
		Algo
	}
}
