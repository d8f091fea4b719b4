/*
 * Singleton whose handler is registered as the local receive function by FaFaFa_Join_Send.init. It
 * ignores every command.
 */
using DG.Tweening;
using iGaming;
using Gt2.Common;

	public class FaFaFa_LocalSever
	{
		private static FaFaFa_LocalSever m_Instance = new FaFaFa_LocalSever();
		public static FaFaFa_LocalSever Instance{
			get{
					return m_Instance;
			}
		}

		private iG_cmdSender m_cmdSender;
		
		public FaFaFa_LocalSever()
		{
			// m_Instance is still null while its own static initializer runs, so the singleton
			// does store the sender.
			if(m_Instance == null)
			{
				m_cmdSender = iG_cmdSender.Instance;
			}
		}

        public void OnRecvClientCommand(Command cmd)
		{

		}
	}
