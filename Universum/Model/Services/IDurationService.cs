/*
 * Renders the time elapsed since a moment as text.
 */
using System;

namespace Universum.Model.Services
{
    public interface IDurationService
    {
        string Since(DateTime dateTime);
    }
}
