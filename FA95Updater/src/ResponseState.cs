namespace FenveLia.PelviNor.FA95Updater {
	/// <summary>
	/// 再起動コマンドへの応答
	/// </summary>
	enum ResponseState {
		None,
		Success,
		SocketError,
		TimeOut
	}
}
