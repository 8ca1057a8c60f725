namespace FenveLia.PelviNor.FA95Updater {
	/// <summary>
	/// FA9500の更新ポート。再起動もこのポートへ送る
	/// </summary>
	enum UpdatePort {
		MU_Soft = 60000,
		MU_FPGA = 60001
	}
}
