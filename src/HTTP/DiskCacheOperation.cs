using HTTP;

namespace HTTP
{
	/// <summary>
	/// Disk chache operation.
	/// </summary>
	public class DiskCacheOperation {
		/// <summary>
		/// Both flags start false until the cache operation sets them.
		/// </summary>
		public bool isDone = false;
		public bool fromCache = false;
		public Request request = null;
	}
}
