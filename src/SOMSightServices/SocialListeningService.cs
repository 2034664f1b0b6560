/*
 * Implements ISocialListeningService with no members and no state of its own.
 */
using System;
using ISOMSightServices;

namespace SOMSightServices
{
    public class SocialListeningService : ISocialListeningService
    {

    }
}
