namespace FenveLia.PelviNor.FA95Updater.Parser {
	/// <summary>
	/// 更新イメージを読み込むパーサ
	/// </summary>
	interface IParser {
		byte[] Data { get; }
	}
}
