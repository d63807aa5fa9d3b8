/*
 * Carries the image library's error category alongside the usual message and inner exception, and
 * keeps that category across serialization by writing and reading it under one key. Constructors
 * that take no category leave it at the default ExceptionType value.
 */
using System;
using System.Runtime.Serialization;

namespace Welrodex.Magick.Q8
{
    [Serializable()]
    public class MagickException : Exception
    {
        private ExceptionType exceptionType;

        public MagickException()
            : base()
        {
        }

        public MagickException(string message)
            : base(message)
        {
        }

        public MagickException(string message, ExceptionType exceptionType)
            : base(message)
        {
            this.exceptionType = exceptionType;
        }

        public MagickException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// The key read here must match the one written in GetObjectData, or deserializing throws.
        /// </summary>
        public MagickException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.exceptionType = (ExceptionType)info.GetValue("ExceptionType", typeof(ExceptionType));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ExceptionType", this.exceptionType);
        }

        /// <summary>
        /// Appends a line with the category to the base text, so anything that logs Message also
        /// records it.
        /// </summary>
        public override string Message
        {
            get
            {
                string result = string.Format("ExceptionType: {0}", exceptionType);

                return base.Message + Environment.NewLine + result;
            }
        }

        public ExceptionType ExceptionType
        {
            get { return this.exceptionType; }
        }
    }
}
