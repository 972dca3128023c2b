// Stand-in for the mobile backend SDK's NCMBCallback (namespace NCMB): the answer to a save or a
// fetch; the error is null on success.
namespace NCMB
{
	public delegate void NCMBCallback(NCMBException error);
}
