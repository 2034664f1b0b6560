/*
 * Declares a social listening repository contract that has no members.
 */
using System;

namespace ISOMSightRepositories
{
    public interface ISocialListeningRepository
    {

    }
}
