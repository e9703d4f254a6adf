/*
 * Logic condition satisfied when any child reports satisfied. Children are rechecked in order,
 * stopping at the first satisfied one, and an empty child array yields false.
 */
namespace Zenlebex.Sqs.Common
{
    public class OrCondition : LogicCondition
    {
        public OrCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
        }
        public override bool CheckSatisfied()
        {
            bool flag = false;
            for (int i = 0; i < Children.Length; i++)
            {
                if (Children[i].CheckSatisfied())
                {
                    flag = true;
                    break;
                }
            }
            IsSatisfied = flag;
            return IsSatisfied;
        }
    }
}
