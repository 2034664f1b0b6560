/*
 * Declares an empty service contract that any class can implement without members.
 */
using System;

namespace ISOMSightServices
{
    public interface IModuleOrderService
    {

    }
}
