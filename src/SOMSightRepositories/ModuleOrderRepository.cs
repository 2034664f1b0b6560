/*
 * Declares ModuleOrderRepository, implementing IModuleOrderRepository with no members.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class ModuleOrderRepository : IModuleOrderRepository
    {

    }
}
