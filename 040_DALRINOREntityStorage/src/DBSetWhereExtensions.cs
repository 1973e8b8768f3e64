/*
 * Translates LINQ predicate expression trees over entity types into WhereExpression trees held on
 * a QueryBuilder, then wraps them in deferred queryable or count objects or passes them straight
 * to a delete. Each public entry point creates a builder and hands the predicate to
 * BuildWhereExpression. It then either returns a DBSetQueryableEntities or DBSetQueryableCount
 * whose delegate runs retrieval or counting through the DBSet later, or calls the DBSet at once.
 * BuildWhereExpression walks the tree recursively by node type, and every handler leaves its
 * result in queryBuilder.Where, so a parent must read and clear that property between operands.
 * Literal and captured values are evaluated in memory during translation and appended to an args
 * list as name/value pairs, while navigation through relationships adds resolvers to
 * queryBuilder.Joins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using System.Collections.ObjectModel;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// All members are static and keep no state between calls; during one translation the
    /// QueryBuilder and the args list passed down the recursion are the only shared state.
    /// </summary>
    public static class DBSetWhereExtensions
    {
        /// <summary>
        /// Where clause for a DBSet, should either start the query, or be called after queryable entities from the DBSet have been retrieved
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dbSet"></param>
        /// <param name="selector"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static DBSetQueryableEntities<T> Where<T>(this DBSetInternal<T> dbSet, Expression<Func<T, bool>> selector, DbTransaction transaction = null) where T : IEntityModel, new()
        {
            // The builder is typed on T and given the selector; the translated condition is stored
            // on it by the call below.
            var queryBuilder = new QueryBuilder<T>(selector);

            var args = new List<Object>();
            // Translation runs here, not when results are read, so an unsupported construct throws
            // NotImplementedException at this point, and captured variables are read now rather
            // than at retrieval.
            BuildWhereExpression(dbSet.EntityInitializer, dbSet.CustomFieldHelper, selector, args, dbSet.DBContext, queryBuilder);

            // The delegate retrieves through the DBSet using the builder captured above, not the
            // one it is handed, and the given transaction, which may be null; it runs whenever the
            // queryable invokes it.
            Func<QueryBuilder, IEnumerable<T>> func = builder => dbSet.RetrieveIfExists(queryBuilder, transaction);
            var queryableEntities = new DBSetQueryableEntities<T>(func, queryBuilder, dbSet);

            return queryableEntities;
        }

        /// <summary>
        /// Count for queryable entities, returns a DBSetQueryableCount that counts the entities held by the queryable entities
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="queryableEntities"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static DBSetQueryableCount<T> Count<T>(this DBSetQueryableEntities<T> queryableEntities, DbTransaction transaction = null) where T : IEntityModel, new()
        {
            var dbSet = queryableEntities.DBSet;
            var args = new List<Object>();
            // Counting here happens in memory: the delegate casts the queryable to
            // ObservableCollection<T> and reads its Count, so the result is the number of entities
            // the collection holds at the moment the delegate runs.
            Func<QueryBuilder, int> func = builder => ((ObservableCollection<T>)queryableEntities).Count;
            // The count object gets a null builder, because the condition already lives on
            // queryableEntities.
            var queryableCount = new DBSetQueryableCount<T>(func, null, dbSet);

            return queryableCount;
        }

        /// <summary>
        /// Count for a DBSet, builds the queryable entities for the selector and returns a DBSetQueryableCount for them
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dbSet"></param>
        /// <param name="selector"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static DBSetQueryableCount<T> Count<T>(this DBSetInternal<T> dbSet, Expression<Func<T, bool>> selector, DbTransaction transaction = null) where T : IEntityModel, new()
        {
            var queryBuilder = new QueryBuilder<T>(selector);

            var args = new List<Object>();
            BuildWhereExpression(dbSet.EntityInitializer, dbSet.CustomFieldHelper, selector, args, dbSet.DBContext, queryBuilder);

            Func<QueryBuilder, IEnumerable<T>> func = builder => dbSet.RetrieveIfExists(queryBuilder, transaction);
            var queryableEntities = new DBSetQueryableEntities<T>(func, queryBuilder, dbSet);

            // Resolves to the selector-less Count overload above, so the number comes from the
            // entities the new queryable holds, unlike the internal Count<T, TSub>, which counts
            // through CountInternal.
            var queryableCount = queryableEntities.Count();

            return queryableCount;
        }

        /// <summary>
        /// Variant for a predicate written over TSub while the result type is T. The predicate is
        /// translated with the T set's initializer and custom field helper, so every member it uses
        /// must resolve through them or translation throws.
        /// </summary>
        internal static DBSetQueryableEntities<T> Where<T, TSub>(this DBSetInternal<T> dbSet, Expression<Func<TSub, bool>> selector, DbTransaction transaction = null) where T : IEntityModel, new()
        {
            var queryBuilder = new QueryBuilder<TSub>(selector);

            var args = new List<Object>();
            BuildWhereExpression(dbSet.EntityInitializer, dbSet.CustomFieldHelper, selector, args, dbSet.DBContext, queryBuilder);

            // Retrieval goes through RetrieveIfExists<TSub>, with the builder typed on TSub,
            // whenever the queryable invokes the delegate.
            Func<QueryBuilder, IEnumerable<T>> func = builder => dbSet.RetrieveIfExists<TSub>(queryBuilder, transaction);
            var queryableEntities = new DBSetQueryableEntities<T>(func, queryBuilder, dbSet);

            return queryableEntities;
        }

        /// <summary>
        /// Counts through CountInternal&lt;TSub&gt; when the delegate runs, so the number is
        /// produced by the DBSet rather than by counting entities already held in memory.
        /// </summary>
        internal static DBSetQueryableCount<T> Count<T, TSub>(this DBSetInternal<T> dbSet, Expression<Func<TSub, bool>> selector, DbTransaction transaction = null) where T : IEntityModel, new()
        {
            var queryBuilder = new QueryBuilder<TSub>(selector);

            var args = new List<Object>();
            BuildWhereExpression(dbSet.EntityInitializer, dbSet.CustomFieldHelper, selector, args, dbSet.DBContext, queryBuilder);

            Func<QueryBuilder, int> func = builder => dbSet.CountInternal<TSub>(queryBuilder, transaction);
            var queryableEntities = new DBSetQueryableCount<T>(func, queryBuilder, dbSet);

            return queryableEntities;
        }

        /// <summary>
        /// Count for a DBSetQueryableEntities, returns a DBSetQueryableCount that counts the entities matching the selector
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="queryableEntities"></param>
        /// <param name="selector"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static DBSetQueryableCount<T> Count<T>(this DBSetQueryableEntities<T> queryableEntities, Expression<Func<T, bool>> selector, DbTransaction transaction = null) where T : IEntityModel, new()
        {
            // The queryable's own builder is left unchanged; the selector is translated into a
            // separate builder that is joined with it only inside the delegate below.
            var dbSet = queryableEntities.DBSet;
            var queryBuilder = new QueryBuilder<T>(selector);

            var args = new List<Object>();
            BuildWhereExpression(dbSet.EntityInitializer, dbSet.CustomFieldHelper, selector, args, dbSet.DBContext, queryBuilder);

            // Counting happens when the delegate runs. The queryable's condition and the one built
            // above are joined on a builder of its own each time, so the queryable is left as it was.
            Func<QueryBuilder, int> func = builder =>
            {
                // The temporary queryable starts from an empty QueryBuilder<T>, and its delegate
                // retrieves with whichever builder it is handed.
                var counted = new DBSetQueryableEntities<T>(b => dbSet.RetrieveIfExists(b, transaction), new QueryBuilder<T>(), dbSet);
                counted.AddQuery(queryableEntities.QueryBuilder);
                counted.AddQuery(queryBuilder);
                // Resolves to the selector-less Count overload, whose delegate counts the
                // temporary queryable's entities; the cast turns that DBSetQueryableCount<T> into
                // the number.
                return (int)counted.Count();
            };
            var queryableCount = new DBSetQueryableCount<T>(func, queryBuilder, dbSet);

            return queryableCount;
        }

        /// <summary>
        /// Where clause for a DBSetQueryableEntities, queryable entities are able to call where clause continuously, similar to Linq query chains.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="queryable"></param>
        /// <param name="selector"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static DBSetQueryableEntities<T> Where<T>(this DBSetQueryableEntities<T> queryable, Expression<Func<T, bool>> selector, DbTransaction transaction = null) where T : IEntityModel, new()
        {
            var dbSet = queryable.DBSet;
            var queryBuilder = new QueryBuilder<T>(selector);

            var args = new List<Object>();
            BuildWhereExpression(dbSet.EntityInitializer, dbSet.CustomFieldHelper, selector, args, dbSet.DBContext, queryBuilder);

            Func<QueryBuilder, IEnumerable<T>> func = builder => dbSet.RetrieveIfExists(queryBuilder, transaction);
            // The queryable is changed and returned, not copied: set.Where(a).Where(b) adds both
            // builders to one object, and any other reference to that object sees the extra
            // condition as well.
            queryable.AddQuery(queryBuilder);
            return queryable;
        }

        /// <summary>
        /// Where clause for a DBSet taking an untyped predicate, returns the retrieved entities as IEnumerable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dbSet"></param>
        /// <param name="selector"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static IEnumerable Where<T>(this DBSetInternal<T> dbSet, Expression<Predicate<Object>> selector, DbTransaction transaction = null) where T : IEntityModel, new()
        {
            // The builder gets no selector here; the untyped predicate is still translated below
            // into its Where.
            var queryBuilder = new QueryBuilder<T>();

            var args = new List<Object>();
            BuildWhereExpression(dbSet.EntityInitializer, dbSet.CustomFieldHelper, selector, args, dbSet.DBContext, queryBuilder);

            // Retrieval happens immediately, unlike the typed overloads that return deferred
            // queryables, and the entities come back as a non-generic IEnumerable.
            var result = dbSet.RetrieveIfExists(queryBuilder, transaction);

            return result;
        }

        /// <summary>
        /// Deletes rows matching the predicate. The tree is translated into a plain QueryBuilder,
        /// and both the condition string and the collected name/value pairs are handed to the DBSet
        /// in one call.
        /// </summary>
        public static void Delete<T>(this DBSetInternal<T> dbSet, Expression<Predicate<T>> selector, DbTransaction transaction = null) where T : IEntityModel, new()
        {
            var queryBuilder = new QueryBuilder();
            var args = new List<object>();
            BuildWhereExpression(dbSet.EntityInitializer, dbSet.CustomFieldHelper, selector, args, dbSet.DBContext, queryBuilder);
            // For x => x.Id == 5 the Lambda handler reaches Equal, the left side becomes the Id
            // column, and the constant adds "@Parm0" and 5, so args is ["@Parm0", 5] when the
            // DBSet's Delete is called.
            dbSet.Delete(queryBuilder.Where.WhereString, args, transaction);
        }

        /// <summary>
        /// Recursive translator that dispatches on NodeType. A supported node writes its condition
        /// or operand into queryBuilder.Where, may append name/value pairs to args and resolvers to
        /// queryBuilder.Joins, and recurses into child nodes. Unsupported nodes throw, so a single
        /// bad sub-expression aborts the whole translation.
        /// </summary>
        private static void BuildWhereExpression(IEntityDBInitializer initializer, ICustomFieldHelper customFieldHelper, Expression expr, List<Object> args, IStorageContext dbContext, QueryBuilder queryBuilder)
        {
            var exprNodeType = expr.NodeType;

            switch (exprNodeType)
            {
                // Node kinds with no translation log the expression's CLR class name through Trace
                // and throw NotImplementedException, as here for arithmetic addition; the same
                // shape repeats for the other unsupported kinds below.
                case ExpressionType.Add:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.AddAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.AddAssignChecked:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.AddChecked:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.And: //bitwise '&'
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.AndAlso: //Logical And '&&' uses Method = null or where Method is defined to be an operator
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        // For a && b each operand is built separately and joined with
                        // LogicalOperator.AND; a bare bool member operand such as x.IsActive
                        // becomes column = true.
                        var binExpr = (BinaryExpression)expr;
                        BuildWhereBinaryExpression(initializer, customFieldHelper, binExpr, args, "AND", LogicalOperator.AND, dbContext, queryBuilder);
                        return;
                    }
                case ExpressionType.AndAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.ArrayIndex:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.ArrayLength:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Assign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Block:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Call: //Call Method
                    {
                        // Method calls go to BuildMethodCall, which translates Contains,
                        // Enumerable.Any and PropertyInfo.GetValue and throws for anything else.
                        var methodExpr = (MethodCallExpression)expr;
                        BuildMethodCall(initializer, methodExpr, args, dbContext, queryBuilder);
                        return;
                    }
                case ExpressionType.Coalesce:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Conditional:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Constant:
                    {
                        // Adds one name/value pair to args and stores the constant's value as the
                        // current operand in queryBuilder.Where.
                        BuildConstantExpression((ConstantExpression)expr, args, queryBuilder);
                        return;
                    }
                case ExpressionType.Convert:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);

                        // The conversion is dropped and only the operand is translated. Comparing
                        // an int? property with 5 makes the compiler wrap the 5 in Convert, and
                        // this case yields the plain constant 5; the target type never reaches the
                        // query.
                        var unExpr = (UnaryExpression)expr;
                        BuildWhereExpression(initializer, customFieldHelper, unExpr.Operand, args, dbContext, queryBuilder);
                        return;
                    }
                case ExpressionType.ConvertChecked:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.DebugInfo:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Decrement:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Default:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Divide:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.DivideAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Dynamic:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Equal: //Equality '==' Uses Method to determine if overload of '=='
                    {
                        // Equality sets the pattern the comparison cases below repeat: build the
                        // left operand, save and clear Where, build the right operand, save and
                        // clear it, then combine the two.
                        var binExpr = (BinaryExpression)expr;

                        //Clauses for the Left and Right Members aka operands aka left part of where clause and right part of where clause
                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Left, args, dbContext, queryBuilder);

                        var leftExp = queryBuilder.Where;
                        // Clearing is required because handlers assign Where rather than combine
                        // with it, and rightExp is read straight from it after the right operand
                        // is built.
                        queryBuilder.Where = null;

                        // For x.Age == 30 the left side has become the Age column reference; here
                        // the constant 30 adds a pair to args and becomes the right operand, and
                        // the two are combined with EQUAL_TO.
                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Right, args, dbContext, queryBuilder);

                        var rightExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        // Method is null for built-in equality. It is set when the operand type
                        // defines its own ==, as string does, and BuildOperation then maps
                        // op_Equality to EQUAL_TO; other operator names throw.
                        if (binExpr.Method == null)
                            queryBuilder.Where = new WhereExpression(leftExp, rightExp, ComparisonOperator.EQUAL_TO);
                        else
                        {
                            ComparisonOperator comparisonOperator;
                            // ReSharper disable once UnusedVariable
                            var nodeTypeSql = BuildOperation(binExpr.Method, out comparisonOperator);
                            queryBuilder.Where = new WhereExpression(leftExp, rightExp, comparisonOperator);
                        }
                        break;
                    }
                case ExpressionType.ExclusiveOr:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.ExclusiveOrAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Extension:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Goto:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.GreaterThan:
                    {
                        var binExpr = (BinaryExpression)expr;

                        //Clauses for the Left and Right Members aka operands aka left part of where clause and right part of where clause
                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Left, args, dbContext, queryBuilder);

                        var leftExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Right, args, dbContext, queryBuilder);

                        var rightExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        // Only built-in > is translated; if the operand type supplies its own
                        // operator method, Method is set and the call throws.
                        if (binExpr.Method == null)
                            queryBuilder.Where = new WhereExpression(leftExp, rightExp, ComparisonOperator.GREATER_THAN);
                        else
                        {
                            //Operator not supported.
                            throw new NotImplementedException();
                        }
                        {
                            // Reached only after the condition has been set, since the other
                            // branch throws; it only logs the node's class name.
                            var tmp = expr.GetType().FullName;
                            Trace.WriteLine(tmp);
                        }
                        break;
                    }
                case ExpressionType.GreaterThanOrEqual:
                    {
                        var binExpr = (BinaryExpression)expr;

                        //Clauses for the Left and Right Members aka operands aka left part of where clause and right part of where clause
                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Left, args, dbContext, queryBuilder);

                        var leftExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Right, args, dbContext, queryBuilder);

                        var rightExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        // Same shape as GreaterThan with GREATER_OR_EQUAL; an operand type with
                        // its own >= operator makes Method non-null and the call throws.
                        if (binExpr.Method == null)
                            queryBuilder.Where = new WhereExpression(leftExp, rightExp, ComparisonOperator.GREATER_OR_EQUAL);
                        else
                        {
                            //Operator not supported.
                            throw new NotImplementedException();
                        }
                        {
                            var tmp = expr.GetType().FullName;
                            Trace.WriteLine(tmp);
                        }
                        break;
                    }
                case ExpressionType.Increment:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Index:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Invoke:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.IsFalse:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.IsTrue:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Label:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }

                case ExpressionType.Lambda:
                    {
                        var lamdaExpr = (LambdaExpression)expr;

                        //This is the inner workings of the lamda expression AKA the where clause minus the ClassName.Where portion
                        var e = lamdaExpr.Body;

                        // A body that is only a member, as in x => x.IsActive, has no comparison,
                        // so it is turned into column = true; a non-bool member here throws.
                        if (e is MemberExpression)
                        {
                            BuildWhereMemberExpression(initializer, (MemberExpression)e, args, dbContext, queryBuilder);
                            return;
                        }

                        // Any other body, such as a comparison, a logical operator or a call, is
                        // translated in place; the lambda's parameter list is not examined.
                        BuildWhereExpression(initializer, customFieldHelper, e, args, dbContext, queryBuilder);
                        break;
                    }
                case ExpressionType.LeftShift:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.LeftShiftAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.LessThan:
                    {
                        var binExpr = (BinaryExpression)expr;

                        //Clauses for the Left and Right Members aka operands aka left part of where clause and right part of where clause
                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Left, args, dbContext, queryBuilder);

                        var leftExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Right, args, dbContext, queryBuilder);

                        var rightExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        // As with the other ordering comparisons, only built-in < is translated;
                        // an operator method on the operand type throws.
                        if (binExpr.Method == null)
                            queryBuilder.Where = new WhereExpression(leftExp, rightExp, ComparisonOperator.LESS_THAN);
                        else
                        {
                            //Operator not supported.
                            throw new NotImplementedException();
                        }
                        break;
                    }
                case ExpressionType.LessThanOrEqual:
                    {
                        var binExpr = (BinaryExpression)expr;

                        //Clauses for the Left and Right Members aka operands aka left part of where clause and right part of where clause
                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Left, args, dbContext, queryBuilder);

                        var leftExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Right, args, dbContext, queryBuilder);

                        var rightExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        // Built-in <= becomes LESS_OR_EQUAL; an operator method on the operand
                        // type throws before the trace block below is reached.
                        if (binExpr.Method == null)
                            queryBuilder.Where = new WhereExpression(leftExp, rightExp, ComparisonOperator.LESS_OR_EQUAL);
                        else
                        {
                            //Operator not supported.
                            throw new NotImplementedException();
                        }
                        {
                            var tmp = expr.GetType().FullName;
                            Trace.WriteLine(tmp);
                        }
                        break;
                    }
                case ExpressionType.ListInit:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Loop:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.MemberAccess:
                    {
                        var mExpr = (MemberExpression)expr;

                        PropertyInfo propi;
                        // Decides between an entity column reference and a value to read now. For
                        // x.Customer.Name the helper returns true with propi set to Customer, the
                        // property read directly off the parameter; for a captured local it
                        // returns false.
                        if (IsParameterNodeTypeExpression(mExpr, out propi))
                        {
                            if (propi == null)
                            {
                                throw new NotImplementedException(String.Format("Expecting Property Operator but there isn't any property for the call {0}", expr));
                            }
                            var customField = false;

                            ColumnAttribute column;
                            // propi must map to a column or, failing that, a custom field on the
                            // root initializer, even when it is only the first step of a longer
                            // chain; otherwise translation throws.
                            if (!initializer.TryGetColumn(propi, out column))
                            {
                                ICustomColumn customColumn;
                                if (!customFieldHelper.HasCustomField(propi, out customColumn))
                                {
                                    throw new NotImplementedException(String.Format("Property in where clause does not correspond to any column family attribute of entity {0}", mExpr.Member.Name));
                                }
                                column = customColumn.Attribute;
                                customField = true;
                            }

                            // Chained access is resolved through relationships. The loop pushes
                            // from the outermost member inward and stops at the parameter, so for
                            // x.Customer.Name Customer ends on top and Name below, and popping
                            // walks outward from the parameter.
                            Stack<MemberExpression> memberStack = new Stack<MemberExpression>();
                            if (mExpr.Expression is MemberExpression)
                            {
                                for (Expression exp = mExpr; exp.NodeType == ExpressionType.MemberAccess; exp = ((MemberExpression)exp).Expression)
                                {
                                    memberStack.Push((MemberExpression)exp);
                                }
                                IRelationshipResolver relationshipResolver = null;
                                ColumnAttribute columnAttr = null;
                                IEntityDBInitializer currentInitializer = initializer;
                                // For every member but the last, the current initializer must know
                                // a relationship for it; that resolver's foreign initializer
                                // becomes current and the resolver is added to Joins at most once.
                                // The last member keeps the previous resolver, so its column is
                                // looked up on the entity already reached.
                                while (!memberStack.IsEmpty())
                                {
                                    MemberExpression memberExpr = memberStack.Pop();
                                    PropertyInfo p = (PropertyInfo)memberExpr.Member;
                                    if (memberStack.Any())
                                    {
                                        currentInitializer.TryGetRelationship(p, out relationshipResolver);
                                        if (relationshipResolver == null)
                                        {
                                            throw new NotImplementedException("Expecting resolver");
                                        }
                                    }

                                    currentInitializer.TryGetColumn(p, out columnAttr);
                                    if (relationshipResolver != null)
                                    {
                                        currentInitializer = relationshipResolver.ForeignInitializer;
                                    }

                                    if (!queryBuilder.Joins.Contains(relationshipResolver))
                                    {
                                        queryBuilder.Joins.Add(relationshipResolver);
                                    }
                                }
                                // The condition operand points at the last member's column on the
                                // entity reached through the joins, for example Name on the
                                // Customer side's initializer.
                                queryBuilder.Where = new WhereExpression(currentInitializer, columnAttr);
                            }
                            else
                            {
                                // A direct member reads from the custom fields initializer only
                                // when the property was found as a custom field rather than a
                                // regular column.
                                if (customField)
                                {
                                    queryBuilder.Where = new WhereExpression(initializer.CustomFieldsInitializer, column);
                                }
                                else
                                {
                                    queryBuilder.Where = new WhereExpression(initializer, column);
                                }
                            }
                        }
                        else if (mExpr.Expression.NodeType == ExpressionType.Constant)
                        {
                            if (mExpr.Member is PropertyInfo) //Local variable.PropertyName //If it were to a static class it would be an expression type MemberExpression
                            {
                                var propField = mExpr.Member as PropertyInfo;
                                // args holds name/value pairs, so its Count is always even and
                                // names skip odd numbers: with one pair already stored, the next
                                // name is @parm2.
                                var parmName = String.Format("@parm{0}", args.Count.ToString());
                                var constantExpr = mExpr.Expression as ConstantExpression;
                                var lamdaExpression = constantExpr;
                                // Compiling a lambda over the constant yields the closure object,
                                // and the member is then read from it by reflection, so the query
                                // receives the variable's value as of translation time.
                                Delegate dLamda = System.Linq.Expressions.Expression.Lambda(lamdaExpression).Compile();
                                Object o = dLamda.DynamicInvoke();

                                Object value = null;
                                if (propField != null)
                                {
                                    value = propField.GetValue(o);
                                }

                                args.Add(parmName);
                                args.Add(value);

                                // The condition operand holds the value itself, which may be null.
                                queryBuilder.Where = new WhereExpression(value);
                            }
                            else if (mExpr.Member is FieldInfo) //Local variable.FieldName
                            {
                                var fieldInfo = mExpr.Member as FieldInfo;
                                var parmName = String.Format("@parm{0}", args.Count.ToString());
                                var constantExpr = mExpr.Expression as ConstantExpression;
                                var lamdaExpression = constantExpr;
                                Delegate dLamda = System.Linq.Expressions.Expression.Lambda(lamdaExpression).Compile();
                                Object o = dLamda.DynamicInvoke();

                                Object value = null;
                                if (fieldInfo != null)
                                {
                                    value = fieldInfo.GetValue(o);
                                }

                                args.Add(parmName);
                                args.Add(value);

                                queryBuilder.Where = new WhereExpression(value);
                            }
                            else
                            {
                                throw new NotImplementedException();
                            }
                        }
                        else if (mExpr.Expression.NodeType == ExpressionType.MemberAccess)
                        {
                            var parmName = String.Format("@parm{0}", args.Count.ToString());

                            var propField = mExpr.Member as PropertyInfo;
                            var fieldField = mExpr.Member as FieldInfo;
                            var lamdaExpression = mExpr.Expression;
                            Delegate dLamda = System.Linq.Expressions.Expression.Lambda(lamdaExpression).Compile();
                            Object o = dLamda.DynamicInvoke();

                            Object value = null;
                            if (propField != null)
                            {
                                value = propField.GetValue(o);
                            }
                            else if (fieldField != null)
                            {
                                value = fieldField.GetValue(o);
                            }

                            args.Add(parmName);
                            args.Add(value);

                            queryBuilder.Where = new WhereExpression(value);
                        }
                        else if (mExpr.Expression.NodeType == ExpressionType.Convert)
                        {
                            if (((UnaryExpression)mExpr.Expression).Operand.NodeType == ExpressionType.MemberAccess)
                            {
                                var parmName = String.Format("@parm{0}", args.Count.ToString());

                                var propField = mExpr.Member as PropertyInfo;
                                var fieldField = mExpr.Member as FieldInfo;
                                var lamdaExpression = mExpr.Expression;
                                Delegate dLamda = System.Linq.Expressions.Expression.Lambda(lamdaExpression).Compile();
                                Object o = dLamda.DynamicInvoke();

                                Object value = null;
                                if (propField != null)
                                {
                                    value = propField.GetValue(o);
                                }
                                else if (fieldField != null)
                                {
                                    value = fieldField.GetValue(o);
                                }

                                args.Add(parmName);
                                args.Add(value);

                                queryBuilder.Where = new WhereExpression(value);
                            }
                            else
                            {
                                throw new NotImplementedException();
                            }
                        }
                        else
                        {
                            // Members hanging off any other node, such as the result of a method
                            // call, are not translated.
                            throw new NotImplementedException();
                        }
                        break;
                    }
                case ExpressionType.MemberInit:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Modulo:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.ModuloAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Multiply:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.MultiplyAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.MultiplyAssignChecked:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.MultiplyChecked:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Negate:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.NegateChecked:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.New:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.NewArrayBounds:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.NewArrayInit:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Not:
                    {
                        var un = (UnaryExpression)expr;
                        {
                            var tmp = expr.GetType().FullName;
                            Trace.WriteLine(tmp);
                        }
                        // Negation is only translated for a bool member of the entity, as in
                        // !x.Flag. The operand must be a MemberExpression, so !(x.A && x.B) fails
                        // on the cast. The condition becomes column <> true.
                        if (un.Method == null)
                        {
                            if (un.Type == typeof(Boolean))
                            {
                                var m = (MemberExpression)un.Operand;
                                ColumnAttribute columnAttribute;
                                initializer.ColumnAttributes.TryGetValue((PropertyInfo)m.Member, out columnAttribute);

                                // A name/value pair holding true is recorded, and the condition
                                // compares the column with true using NOT_EQUAL_TO rather than
                                // comparing it with false.
                                var parmName = "@param" + args.Count.ToString();
                                args.Add(parmName);
                                args.Add(true);
                                queryBuilder.Where = new WhereExpression(new WhereExpression(initializer, columnAttribute), new WhereExpression(true), ComparisonOperator.NOT_EQUAL_TO);
                            }
                            else
                            {
                                throw new NotImplementedException();
                            }
                        }
                        else
                        {
                            // A Not node that carries an operator method is not translated.
                            throw new NotImplementedException();
                        }
                        break;

                    }
                case ExpressionType.NotEqual:
                    {
                        var binExpr = (BinaryExpression)expr;

                        //Clauses for the Left and Right Members aka operands aka left part of where clause and right part of where clause
                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Left, args, dbContext, queryBuilder);

                        var leftExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        BuildWhereExpression(initializer, customFieldHelper, binExpr.Right, args, dbContext, queryBuilder);

                        var rightExp = queryBuilder.Where;
                        queryBuilder.Where = null;

                        // Built-in != maps directly to NOT_EQUAL_TO; an operator method such as
                        // string's op_Inequality goes through BuildOperation, which yields the
                        // same operator.
                        if (binExpr.Method == null)
                            queryBuilder.Where = new WhereExpression(leftExp, rightExp, ComparisonOperator.NOT_EQUAL_TO);
                        else
                        {
                            ComparisonOperator comparisonOperator;
                            BuildOperation(binExpr.Method, out comparisonOperator);
                            queryBuilder.Where = new WhereExpression(leftExp, rightExp, comparisonOperator);
                        }
                        break;
                    }
                case ExpressionType.OnesComplement:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Or: //Bitwise '|'
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.OrAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.OrElse: //Logical Or '||' uses Method = null or where Method is defined to be an operator
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        // Same as AndAlso but joined with LogicalOperator.OR; for x.IsA || x.IsB
                        // the result is (A = true) OR (B = true).
                        var binExpr = (BinaryExpression)expr;
                        BuildWhereBinaryExpression(initializer, customFieldHelper, binExpr, args, "OR", LogicalOperator.OR, dbContext, queryBuilder);
                        return;
                    }
                case ExpressionType.Parameter:
                    {

                        // A bare parameter, such as x in x => x == null, has no column to map to
                        // and throws.
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.PostDecrementAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.PostIncrementAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Power:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.PowerAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.PreDecrementAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.PreIncrementAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Quote:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.RightShift:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.RightShiftAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.RuntimeVariables:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Subtract:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.SubtractAssign:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.SubtractAssignChecked:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.SubtractChecked:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Switch:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Throw:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Try:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.TypeAs:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.TypeEqual:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.TypeIs:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.UnaryPlus:
                    {
                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                case ExpressionType.Unbox:
                    {

                        var tmp = expr.GetType().FullName;
                        Trace.WriteLine(tmp);
                        throw new NotImplementedException();
                    }
                default:
                    // Node kinds not listed above end here with ArgumentOutOfRangeException rather
                    // than NotImplementedException.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static String BuildConstantExpression(ConstantExpression expr, List<Object> args, QueryBuilder queryBuilder)
        {
            String parmName = String.Format("@Parm{0}", args.Count.ToString());
            args.Add(parmName);
            args.Add(expr.Value);
            queryBuilder.Where = new WhereExpression(expr.Value);
            return parmName;
        }

        /// <summary>
        /// Translates &amp;&amp; and ||: each side is built on its own, saved and cleared from the
        /// builder, then combined with oper. A bare member operand goes to
        /// BuildWhereMemberExpression, which accepts only bool members, so x.Name &amp;&amp; ...
        /// throws.
        /// </summary>
        private static void BuildWhereBinaryExpression(IEntityDBInitializer initializer, ICustomFieldHelper customFieldHelper, BinaryExpression lbExpr, List<Object> args, String binarySqlKeyword, LogicalOperator oper, IStorageContext dbContext, QueryBuilder queryBuilder)
        {
            if (lbExpr.Left is MemberExpression)
            {
                BuildWhereMemberExpression(initializer, ((MemberExpression)lbExpr.Left), args, dbContext, queryBuilder);
            }
            else
            {
                BuildWhereExpression(initializer, customFieldHelper, lbExpr.Left, args, dbContext, queryBuilder);
            }

            var leftExp = queryBuilder.Where;
            queryBuilder.Where = null;

            if (lbExpr.Right is MemberExpression)
            {
                BuildWhereMemberExpression(initializer, ((MemberExpression)lbExpr.Right), args, dbContext, queryBuilder);
            }
            else
            {
                BuildWhereExpression(initializer, customFieldHelper, lbExpr.Right, args, dbContext, queryBuilder);
            }

            var rightExp = queryBuilder.Where;
            queryBuilder.Where = null;

            // With a user-defined operator method the pair is joined by the comparison
            // BuildOperation picks instead of oper, and only op_Equality and op_Inequality are
            // accepted there.
            if (lbExpr.Method == null)
                queryBuilder.Where = new WhereExpression(leftExp, rightExp, oper);
            else
            {
                ComparisonOperator comparisonOperator;
                BuildOperation(lbExpr.Method, out comparisonOperator);
                queryBuilder.Where = new WhereExpression(leftExp, rightExp, comparisonOperator);
            }
        }

        /// <summary>
        /// Turns a bool member used as a condition into column = true and records a true value in
        /// args. Any non-bool member throws. The column is taken from the ColumnAttributes map of
        /// the initializer passed in.
        /// </summary>
        private static void BuildWhereMemberExpression(IEntityDBInitializer initializer, MemberExpression mExpr, List<Object> args, IStorageContext dbContext, QueryBuilder queryBuilder)
        {
            if (mExpr.Type == typeof(Boolean))
            {
                //Only difference between this and other Member Expressions
                //is a3.value == true vs. a3.value [on a bit column]
                ColumnAttribute columnDef;
                String parmName = "@parm" + args.Count.ToString();
                args.Add(parmName);
                args.Add(true);
                initializer.ColumnAttributes.TryGetValue((PropertyInfo)mExpr.Member, out columnDef);
                queryBuilder.Where = new WhereExpression(new WhereExpression(initializer, columnDef), new WhereExpression(true), ComparisonOperator.EQUAL_TO);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Translates the few method calls a predicate may contain. Each supported shape sets
        /// queryBuilder.Where; any other method name, or a supported name in an unexpected shape,
        /// throws NotImplementedException.
        /// </summary>
        private static void BuildMethodCall(IEntityDBInitializer initializer, MethodCallExpression expr, List<Object> args, IStorageContext dbContext, QueryBuilder queryBuilder)
        {
            String methodName = expr.Method.Name;
            Boolean isList;
            Boolean isEnumerable;
            switch (methodName)
            {
                case "Contains":
                    // isList is true when the call has an instance whose type is generic, e.g.
                    // List<int> in ids.Contains(x.Id); a static call has no instance and leaves it
                    // false.
                    if (expr.Object == null)
                        isList = false;
                    else
                        isList = expr.Object.Type.IsGenericType;
                    // GetGenericTypeDefinition is reached only when isList is true, because &&
                    // stops first, so a null instance never gets here.
                    isEnumerable = isList && expr.Object.Type.GetGenericTypeDefinition().GetInterfaces().Contains(typeof(IEnumerable)); //Expression to IList<T>.Contains(T) or IList.Cotains(object)
                    // Static form: Enumerable.Contains(source, x.Col), where the first argument is
                    // typed IEnumerable<> or is a concrete collection such as an array. Source and
                    // column swap positions relative to the instance form.
                    Boolean invertedIListOrIEnumerable = (expr.Arguments[0].Type.IsGenericType && (expr.Arguments[0].Type.GetGenericTypeDefinition() == typeof(IEnumerable<>)))
                        || (expr.Object == null && expr.Arguments.Count == 2 && expr.Method.DeclaringType == typeof(Enumerable));
                    // For int[] ids, ids.Contains(x.Id) compiles to Enumerable.Contains(ids,
                    // x.Id): there is no instance, there are two arguments and the declaring type
                    // is Enumerable, so the static form is taken.
                    if (isEnumerable || invertedIListOrIEnumerable)
                    {
                        //Get value into args array. if x.Contains(y.FirstColumn), by passing y into lamda variable Expression of a crated LambdaExpression
                        LambdaExpression lambdaExpr;
                        MemberExpression mExpr;
                        // In the instance form the collection is the call's object and the column
                        // its single argument; in the static form they are arguments 0 and 1.
                        if (isEnumerable)
                        {
                            lambdaExpr = System.Linq.Expressions.Expression.Lambda<Func<Object>>(expr.Object);
                            mExpr = (MemberExpression)expr.Arguments[0]; //= x, in x.Contains(y.Column)
                        }
                        else
                        {
                            lambdaExpr = System.Linq.Expressions.Expression.Lambda<Func<Object>>(expr.Arguments[0]);
                            mExpr = (MemberExpression)expr.Arguments[1]; //= x, in y.Contains(x.Column)
                        }
                        // The collection expression is compiled and run now, so its contents are
                        // taken at translation time; the resulting object becomes the right
                        // operand of an IN condition.
                        var func = lambdaExpr.Compile();
                        var list = (Object)func.DynamicInvoke();

                        var property = (PropertyInfo)mExpr.Member;

                        ColumnAttribute column;
                        // Only regular columns are accepted here; a property known only as a
                        // custom field throws.
                        if (!initializer.TryGetColumn(property, out column))
                        {
                            throw new NotImplementedException();
                        }
                        queryBuilder.Where = new WhereExpression(new WhereExpression(initializer, column), new WhereExpression(list), LogicalOperator.IN);
                    }
                    else
                    {
                        // String form: x.Name.Contains("abc"). The argument, a literal or a
                        // captured variable, is evaluated in memory when the query is built.
                        if ((expr.Arguments[0].Type == typeof(String)) && (((expr.Object == null) ? null : expr.Object.Type) == typeof(String)))
                        {
                            // For x.Name.Contains("abc"), string is not generic, so both checks
                            // above are false and control lands here; the instance must be a
                            // member access on a mapped column, and the pair becomes a CONTAINS
                            // condition.
                            var mExpr = (MemberExpression)expr.Object;
                            var property = (PropertyInfo)mExpr.Member;

                            ColumnAttribute column;
                            if (!initializer.TryGetColumn(property, out column))
                            {
                                throw new NotImplementedException();
                            }
                            queryBuilder.Where = new WhereExpression(new WhereExpression(initializer, column), new WhereExpression(System.Linq.Expressions.Expression.Lambda(expr.Arguments[0]).Compile().DynamicInvoke()), LogicalOperator.CONTAINS);
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                    }
                    break;
                case "Any":
                    // Handles Enumerable.Any(collection, predicate), as in x.Orders.Any(o =>
                    // o.Total > 5); Any without a predicate has one argument and throws.
                    if ((expr.Arguments.Count == 2) && (expr.Method.DeclaringType.FullName == "System.Linq.Enumerable"))
                    {
                        var mExpr = (MemberExpression)expr.Arguments[0];
                        var property = (PropertyInfo)mExpr.Member;
                        // The resolver is the one whose relationship name equals the property
                        // name; First throws InvalidOperationException when none matches.
                        var relationshipResolver = initializer.RelationshipResolvers.First(fo => fo.InputData.RelationshipName == property.Name);
                        var joinStatement = relationshipResolver.BuildInnerJoin("", "", false, false);
                        var dbSet = dbContext.GetDBSet(initializer);

                        var lambdaExpr = (LambdaExpression)expr.Arguments[1];
                        var foreignHeadArgs = new List<Object>();

                        // The inner lambda is translated against the related entity's initializer
                        // with its own args list, and its condition becomes the builder's Where;
                        // the relationship is then added to Joins at most once.
                        BuildWhereExpression(relationshipResolver.ForeignInitializer, dbSet.CustomFieldHelper, lambdaExpr, foreignHeadArgs, dbContext, queryBuilder);
                        if (!queryBuilder.Joins.Contains(relationshipResolver))
                            queryBuilder.Joins.Add(relationshipResolver);
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                    break;
                case "GetValue":
                    // Handles prop.GetValue(x), where prop is a PropertyInfo captured in a closure
                    // field and x is the lambda parameter, so the compared property is picked at
                    // run time.
                    if ((expr.Arguments.Count == 1) && (expr.Method.DeclaringType.FullName == "System.Reflection.PropertyInfo"))
                    {
                        var mExpr = (MemberExpression)expr.Object;
                        var argumentParm = expr.Arguments[0] as ParameterExpression;

                        if (argumentParm == null)
                        {
                            Trace.WriteLine(expr.Arguments[0].GetType().FullName);
                            throw new NotImplementedException();
                        }

                        var field = (FieldInfo)mExpr.Member;
                        var constantExpr = (ConstantExpression)mExpr.Expression;
                        Trace.WriteLine(constantExpr.Value.GetType().FullName);
                        // The closure object is obtained by compiling the constant, and the
                        // captured PropertyInfo is then read from its field.
                        Delegate fieldDelegate = System.Linq.Expressions.Expression.Lambda(constantExpr).Compile();
                        var fieldValue = fieldDelegate.DynamicInvoke();

                        var property = (PropertyInfo)field.GetValue(fieldValue);
                        if (property == null)
                        {
                            Trace.WriteLine(mExpr.Member.GetType().FullName);
                            throw new NotImplementedException();
                        }
                        if (argumentParm.NodeType != ExpressionType.Parameter)
                        {
                            throw new NotImplementedException();
                        }

                        ColumnAttribute columnAttribute;
                        if (!initializer.TryGetColumn(property, out columnAttribute))
                        {
                            throw new NotImplementedException();
                        }
                        // Only a column reference is produced; in prop.GetValue(x) == value it
                        // becomes the left operand of the comparison built by the Equal case.
                        queryBuilder.Where = new WhereExpression(initializer, columnAttribute);
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                    break;
                case "Abs":
                    throw new NotImplementedException();
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Maps the operator method found on a comparison node to a ComparisonOperator and also
        /// returns the matching SQL symbol; only op_Equality and op_Inequality are known, and other
        /// names throw.
        /// </summary>
        private static String BuildOperation(MethodInfo bExprMethod, out ComparisonOperator operat)
        {
            if (bExprMethod.Name == "op_Equality") //"="
            {
                operat = ComparisonOperator.EQUAL_TO;
                return "=";
            }
            if (bExprMethod.Name == "op_Inequality") //"<>"
            {
                operat = ComparisonOperator.NOT_EQUAL_TO;
                return "<>";
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Walks down a member chain until the expression it hangs off is the lambda parameter. For
        /// x.A.B it returns true with propi set to A. A chain ending in a constant, as for a
        /// captured local, or in null, as for a static member, returns false with propi null.
        /// </summary>
        private static bool IsParameterNodeTypeExpression(MemberExpression mExpr, out PropertyInfo propi)
        {
            while (mExpr?.Expression != null)
            {
                if (mExpr.Expression.NodeType == ExpressionType.Parameter)
                {
                    // The cast assumes the member next to the parameter is a property; a field
                    // there fails with InvalidCastException.
                    propi = (PropertyInfo)mExpr.Member;
                    return true;
                }
                //There can be multiple levels of member access
                mExpr = mExpr.Expression as MemberExpression;
            }
            propi = null;
            return false;
        }
    }
}
