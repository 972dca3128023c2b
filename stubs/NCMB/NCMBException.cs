// Stand-in for the mobile backend SDK's NCMBException (namespace NCMB): the error a request
// answers with. Here it comes only from the local store (e.g. an objectId that is not stored).
using System;

namespace NCMB
{
	public class NCMBException : Exception
	{
		public NCMBException(string errorMessage) : base(errorMessage)
		{
			ErrorMessage = errorMessage;
		}

		public string ErrorMessage { get; private set; }
	}
}
