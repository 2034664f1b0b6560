/*
 * Implements IEmailRepository with no members of its own.
 */
using System;
using ISOMSightRepositories.Utils;

namespace SOMSightRepositories.Utils
{
    public class EmailRepository : IEmailRepository
    {

    }
}
