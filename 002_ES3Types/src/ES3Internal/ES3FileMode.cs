/*
 * Lists the three ways a file can be opened: read, write or append.
 */
namespace ES3Internal
{
	public enum ES3FileMode { Read, Write, Append }
}
