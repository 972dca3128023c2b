// Stand-in for the mobile backend SDK's NCMBQueryCallback (namespace NCMB): the answer to a query's
// FindAsync, the objects found or an error.
using System.Collections.Generic;

namespace NCMB
{
	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);
}
