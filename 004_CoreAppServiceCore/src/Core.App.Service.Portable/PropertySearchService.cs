using ServiceStack;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.App.Domain;

namespace Core.App.Service
{
    public partial class PropertySearchService : IPropertySearchService
    {
    }
}
