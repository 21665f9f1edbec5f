/*
 * Looks up regular expressions by name to get, test against, or clean input.
 */
using System.Text.RegularExpressions;

namespace Universum.Infrastructure.Utils
{
    public interface IRegularExpressions
    {
        Regex GetExpression(string expressionName);
        bool  IsMatch(string expressionName, string input);
        string Clean(string expressionName, string input);
    }
}
