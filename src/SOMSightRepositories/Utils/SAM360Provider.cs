using System;
using ISOMSightRepositories.Utils;

namespace SOMSightRepositories.Utils
{
    public class SAM360Provider : ISAM360Provider
    {

    }
}
