using Gt2.Common;

namespace Alice
{
	/// <summary>
	/// The Alice game's client on the platform: the game's commands go on to Alice_Join_Recv.
	/// </summary>
	public class Alice_Client : GameClient
	{
		static readonly Alice_Client m_Instance = new Alice_Client();
		public static Alice_Client Instance
		{
			get { return m_Instance; }
		}

		public override void OnCommand(Command cmd)
		{
			Alice_Join_Recv.Instance.OnCommand(cmd);
		}
	}
}
