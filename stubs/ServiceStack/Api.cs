// Stand-in for ServiceStack.Interfaces: the [Api] and [ApiMember] attributes that describe the DTOs of Core.App.Domain.
using System;

namespace ServiceStack
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public class ApiAttribute : Attribute
    {
        public ApiAttribute() { }

        public ApiAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class ApiMemberAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string DataType { get; set; }
        public string ParameterType { get; set; }
        public bool IsRequired { get; set; }
        public string Verb { get; set; }
        public bool AllowMultiple { get; set; }
    }
}
