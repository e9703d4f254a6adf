/*
 * Logic condition satisfied only while all children report satisfied. Children are rechecked in
 * order, stopping at the first unsatisfied one, and an empty child array yields true.
 */
namespace Zenlebex.Sqs.Common
{
    public class AndCondition : LogicCondition
    {
        public AndCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
        }
        public override bool CheckSatisfied()
        {
            bool flag = true;
            for (int i = 0; i < Children.Length; i++)
            {
                if (!Children[i].CheckSatisfied())
                {
                    flag = false;
                    break;
                }
            }

            IsSatisfied = flag;
            return IsSatisfied;
        }
    }
}
