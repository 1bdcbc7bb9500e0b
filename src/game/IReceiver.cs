/*
 * Takes a MESSAGE_TYPE message with an untyped payload.
 */
namespace game
{
	public interface IReceiver
	{
		void OnMessage( MESSAGE_TYPE messageType, object obj );
	}
}
