/*
 * Declares one method, Scare, which receives a scaring room object.
 */
namespace Candy
{
	public interface IScarableEntity
	{
		void Scare(AdventureLib.RoomObject scaringEntity);
	}
}
