/*
 * Defines the exceptions raised while reading or writing a document. One wraps a failure in the
 * zip container and carries only a message and an inner exception. A serialization base class
 * carries the log lines gathered so far, with one subclass for writing and one for reading. The
 * reading subclass also records a line and a column, which stay -1 when the thrower gives no
 * position.
 */
namespace C1.TalreNex.Serialization
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// <see cref="C1PrintDocument"/> の圧縮コンテナをデシリアライズする際に発生する例外の基底クラスです。
    /// </summary>
    public class ZipStructureException : Exception
    {
        internal ZipStructureException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// <see cref="C1PrintDocument"/> のシリアライズに関する例外の基底クラスです。
    /// </summary>
    public abstract class SerializeExceptionBase : Exception
    {
        /// <summary>
        /// Holds the list passed by the thrower itself, not a copy, so Log returns that same list
        /// object, or null if null was passed.
        /// </summary>
        private List<string> log;

        internal SerializeExceptionBase(List<string> log, string message) : base(message)
        {
            this.log = log;
        }

        internal SerializeExceptionBase(List<string> log, string message, Exception innerException) : base(message, innerException)
        {
            this.log = log;
        }

        /// <summary>
        /// この <see cref="C1PrintDocument"/> のシリアライズ中に出力されたログメッセージを取得します。
        /// </summary>
        public List<string> Log
        {
            get
            {
                return this.log;
            }
        }
    }

    /// <summary>
    /// C1 ドキュメントのシリアライズ中に例外が生じた場合にスローされる例外です。
    /// </summary>
    public class SerializeException : SerializeExceptionBase
    {
        internal SerializeException(List<string> log, string message) : base(log, message)
        {
        }

        internal SerializeException(List<string> log, string message, Exception innerException) : base(log, message, innerException)
        {
        }
    }

    /// <summary>
    /// C1 ドキュメントをデシリアライズ中に例外が生じた場合にスローされる例外です。
    /// </summary>
    public class DeserializeException : SerializeExceptionBase
    {
        /// <summary>
        /// Chains to the positional constructor with -1 for both line and column, which is how
        /// LineNumber and LinePosition report an unknown position.
        /// </summary>
        internal DeserializeException(List<string> log, string message) : this(log, -1, -1, message)
        {
        }

        /// <summary>
        /// Line and column are stored without checks, so any integer the caller passes, including
        /// zero or negative values other than -1, is returned unchanged.
        /// </summary>
        internal DeserializeException(List<string> log, int lineNumber, int linePosition, string message) : base(log, message)
        {
            this.lineNumber = lineNumber;
            this.linePosition = linePosition;
        }

        internal DeserializeException(List<string> log, int lineNumber, int linePosition, string message, Exception innerException) : base(log, message, innerException)
        {
            this.lineNumber = lineNumber;
            this.linePosition = linePosition;
        }

        /// <summary>
        /// 例外が発生したドキュメントの行を取得します。
        /// </summary>
        /// <remarks>
        /// 行が特定できない場合には -1 が返ります。
        /// </remarks>
        public int LineNumber
        {
            get
            {
                return this.lineNumber;
            }
        }

        /// <summary>
        /// 例外が発生したドキュメントのカラムを取得します。
        /// </summary>
        /// <remarks>
        /// カラム が特定できない場合には -1 が返ります。
        /// </remarks>
        public int LinePosition
        {
            get
            {
                return this.linePosition;
            }
        }

        private int lineNumber;

        private int linePosition;
    }
}
