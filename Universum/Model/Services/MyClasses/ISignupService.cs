/*
 * Contract for signing up for a class by id and listing classes signed and unsigned.
 */
using System;
using System.Collections.Generic;
using Universum.Model.Domain.Classes;

namespace Universum.Model.Services.MyClasses
{
    public interface ISignupService
    {
        void SignUpFor(Guid classId);
        IList<Class> SignedForClasses();
        IList<Class> UnSignedForClasses();
    }
}
