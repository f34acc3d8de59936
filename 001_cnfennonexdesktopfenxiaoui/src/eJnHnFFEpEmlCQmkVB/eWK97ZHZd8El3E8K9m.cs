// The start-up call of the hidden-string code that ActiveCodeManagementControl's constructor
// makes. There is nothing to start here: it does nothing.
namespace eJnHnFFEpEmlCQmkVB
{
    internal static class eWK97ZHZd8El3E8K9m
    {
        internal static void tmDOHgxzIF8QQ()
        {
        }
    }
}
