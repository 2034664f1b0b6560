/*
 * Declares a public class with no members, so it holds nothing.
 */
using System;

namespace SOMSightModels
{
    public class ScriptsSocialListeningDTO
    {

    }
}
