/*
 * Produces the site's RSS feed as a string.
 */
namespace Universum.Model.Services
{
    public interface IRssService
    {
        string GenerateRssContent();
    }
}
