// Stand-in for the mobile backend SDK's NCMBException (namespace NCMB): the error a request
// answers with. Here it comes only from the local store (e.g. an objectId that is not stored).
using System;

namespace NCMB
{
	public class NCMBException : Exception
	{
		public NCMBException(string errorCode, string errorMessage) : base(errorMessage)
		{
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		// サーバーのエラーコード (例: "E404001")
		public string ErrorCode { get; private set; }

		public string ErrorMessage { get; private set; }
	}
}
