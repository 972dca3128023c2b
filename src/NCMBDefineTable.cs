using System;

/// <summary>
/// 通信まわりの定義。
/// </summary>
public class NCMBDefineTable
{
	/// <summary>
	/// 通信エラー時に開くエラーウィンドウの番号(NCMBEventManager.ERROR_TYPE の値)。
	/// </summary>
	public static class ErrorNifty
	{
		/// <summary>サーバーとの通信に失敗した。</summary>
		public const int WrongData_lang_net = (int)NCMBEventManager.ERROR_TYPE.CONNECT;
		/// <summary>端末がネットにつながっていない。</summary>
		public const int Network_Not_Connect_net_Connect = (int)NCMBEventManager.ERROR_TYPE.OFFLINE_NETWORK_ERROR;
	}
}
