// Stand-in for the mobile backend SDK's NCMBCountCallback (namespace NCMB): the answer to a query's
// CountAsync, the number of matching objects or an error.
namespace NCMB
{
	public delegate void NCMBCountCallback(int count, NCMBException error);
}
