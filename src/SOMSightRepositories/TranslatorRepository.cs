/*
 * Implements ITranslatorRepository with no members of its own.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class TranslatorRepository : ITranslatorRepository
    {

    }
}
