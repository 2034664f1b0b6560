using System;

namespace ISOMSightRepositories.Utils
{
    public interface ISAM360Provider
    {

    }
}
