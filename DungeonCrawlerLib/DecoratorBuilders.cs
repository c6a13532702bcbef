/*
 * Names twelve decorator kinds for stats and skill bonuses; members take implicit values 0 to 11
 * in declaration order, so inserting one renumbers later members.
 */
namespace DungeonCrawlerLib
{
    public enum DecoratorBuilders
    {
        AttackStatDecorator,
        DefenseStatDecorator,
        LuckStatDecorator,
        EnergyStatDecorator,
        EnduranceStatDecorator,
        MajorAttackStatDecorator,
        MajorLuckStatDecorator,
        MinorAttackStatDecorator,
        MinorLuckStatDecorator,
        PrimarySkillDamageBonusDecorator,
        SecondarySkillDamageBonusDecorator,
        SecondarySkillCostReducingDecorator
    }
}
