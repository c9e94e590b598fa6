/*
 * Exception type with the standard constructors and a serialization constructor, so a serialized
 * instance can be rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Talrotro.OfficeTools.DataModel
{
    [Serializable]
    public class TemplateRequestException : Exception
    {
        public TemplateRequestException() : base() { }
        public TemplateRequestException(string msg) : base(msg) { }
        public TemplateRequestException(string msg, Exception inner) : base(msg, inner) { }
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected TemplateRequestException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
