/*
 * Declares an email repository contract that has no members.
 */
using System;

namespace ISOMSightRepositories.Utils
{
    public interface IEmailRepository
    {

    }
}
