using System;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL
{
    /// <summary>
    /// Helpers on ADO.NET commands.
    /// </summary>
    public static class DbCommandExtensions
    {
        /// <summary>
        /// A copy of the command (connection, transaction, text, type, timeout and parameters), so a check can
        /// use it without changing the original.
        /// </summary>
        public static DbCommand Clone(this DbCommand command)
        {
            if (command is ICloneable cloneable)
            {
                return (DbCommand)cloneable.Clone();
            }

            DbCommand copy = command.Connection.CreateCommand();
            copy.Transaction = command.Transaction;
            copy.CommandText = command.CommandText;
            copy.CommandType = command.CommandType;
            copy.CommandTimeout = command.CommandTimeout;
            foreach (DbParameter parameter in command.Parameters)
            {
                DbParameter p = copy.CreateParameter();
                p.ParameterName = parameter.ParameterName;
                p.Value = parameter.Value;
                p.Direction = parameter.Direction;
                copy.Parameters.Add(p);
            }

            return copy;
        }
    }
}
