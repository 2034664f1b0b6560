/*
 * Declares a member-less service interface; implementing classes owe it no methods.
 */
using System;

namespace ISOMSightServices
{
    public interface ISocialListeningService
    {

    }
}
