/*
 * The states BaseUnit switches on; DestroyBase sets DESTROY.
 */
namespace game
{
	public enum STATE { STOP = 0, MOVE, ATTACK, ATTACK2, COOL, DEAD, DESTROY }
}
