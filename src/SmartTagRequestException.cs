/*
 * Wraps load and save failures from the smart tag and template favorites web service serializers,
 * offering the standard constructors plus the serialization constructor needed for [Serializable].
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Talrotro.OfficeTools.DataModel
{
    [Serializable]
    public class SmartTagRequestException : Exception
    {
        public SmartTagRequestException() : base() { }
        public SmartTagRequestException(string msg) : base(msg) { }
        public SmartTagRequestException(string msg, Exception inner) : base(msg, inner) { }
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected SmartTagRequestException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
