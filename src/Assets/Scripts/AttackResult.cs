/*
 * Outcome of one attack: its category and the damage dealt.
 */
namespace Assets.Scripts
{
    public struct AttackResult
    {
        public AttackResultEnum Result;
        public float Damage;
    }
}
