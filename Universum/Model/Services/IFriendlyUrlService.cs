namespace Universum.Model.Services
{
    public interface IFriendlyUrlService
    {
        /// <summary>
        /// Creates a slug from a string.
        /// </summary>
        /// <param name="string">The string to get the slug from.</param>
        /// <returns>The readable URL to the string.</returns>
        string CreateSlugFrom(string @string);
    }
}
