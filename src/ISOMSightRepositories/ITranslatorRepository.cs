/*
 * Declares a translator repository contract with nothing to implement.
 */
using System;

namespace ISOMSightRepositories
{
    public interface ITranslatorRepository
    {

    }
}
