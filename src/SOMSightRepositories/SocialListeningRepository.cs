/*
 * Declares a repository class for ISocialListeningRepository that has no members of its own.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class SocialListeningRepository : ISocialListeningRepository
    {

    }
}
