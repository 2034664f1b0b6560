using System;

namespace ISOMSightRepositories.Sharepoint
{
    public interface ISharePointProvider
    {

    }
}
