// Stand-in for mscoree, the CLR host's COM type library, which is not to be had here. Only the
// thread pool member that the console calls; it hands on to System.Threading.ThreadPool.
using System.Threading;

namespace mscoree
{
	public interface ICorThreadPool
	{
		void SetMaxThreads(uint worker, uint completionPort);
	}

	public class CorRuntimeHost : ICorThreadPool
	{
		public void SetMaxThreads(uint worker, uint completionPort)
		{
			ThreadPool.SetMaxThreads((int)worker, (int)completionPort);
		}
	}
}
