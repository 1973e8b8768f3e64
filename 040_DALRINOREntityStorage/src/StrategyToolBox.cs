/*
 * Keeps the strategy object for each strategy model, backed by a DBSet in which the models
 * themselves are stored. Defaults come in through RegisterDefault first; Initialize then stores
 * any default model missing from the table, reloads the stored models and pairs each one with its
 * default strategy, if any. Register adds or replaces a strategy later and needs Initialize to
 * have run, since it writes through the saved DBSet. GetValueOrThrow and ValidateFramework treat
 * an entry whose strategy is null as unloaded and throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
    internal sealed class StrategyToolBox<TModel, TStrategy>
        where TModel : EntityMirrorExtendibleStrategyModel, new()
    {
        private DBSet<TModel> _DBSet;

        /// <summary>
        /// Strategies supplied through RegisterDefault, keyed by model; used to fill entries in
        /// _Strategies.
        /// </summary>
        private readonly Dictionary<TModel, TStrategy> _DefaultStrategies = new Dictionary<TModel, TStrategy>();

        private readonly Dictionary<TModel, StrategyFacade> _Strategies = new Dictionary<TModel, StrategyFacade>();

        /// <summary>
        /// Yields the registered pairs first, then every default pair, but the second pass runs
        /// only when there are fewer registered entries than defaults.
        /// </summary>
        public IEnumerable<KeyValuePair<TModel, TStrategy>> Values
        {
            get
            {
                foreach (var strat in _Strategies)
                    yield return new KeyValuePair<TModel, TStrategy>(strat.Key, strat.Value.Strategy);

                if (_Strategies.Count < _DefaultStrategies.Count)
                    foreach (var def in _DefaultStrategies)
                        yield return new KeyValuePair<TModel, TStrategy>(def.Key, def.Value);
            }
        }

        public TStrategy GetValueOrThrow(TModel extendibleStrategyModel)
        {
            StrategyFacade facade;

            bool leaveThis = _Strategies.TryGetValue(extendibleStrategyModel, out facade);

            // Lookup order: registered entry, then a default under an equal key, then a default
            // whose Guid or DisplayName matches.
            if (facade == null)
            {
                TStrategy extendibleStrategy;

                if (_DefaultStrategies.TryGetValue(extendibleStrategyModel, out extendibleStrategy))
                    facade = new StrategyFacade { Strategy = extendibleStrategy };

                if (facade == null)
                {
                    KeyValuePair<TModel, TStrategy> kp =
                        _DefaultStrategies.FirstOrDefault(kvp => kvp.Key.Guid == extendibleStrategyModel.Guid || kvp.Key.DisplayName == extendibleStrategyModel.DisplayName);

                    if (kp.Key != null)
                        facade = new StrategyFacade { Strategy = kp.Value };
                }
            }

            // An entry registered with a null strategy is filled from a matching default; because
            // the facade is the one held in _Strategies, later calls find it loaded.
            if (facade != null && !facade.IsLoaded)
            {
                KeyValuePair<TModel, TStrategy> kp =
                    _DefaultStrategies.FirstOrDefault(kvp => kvp.Key.Guid == extendibleStrategyModel.Guid || kvp.Key.DisplayName == extendibleStrategyModel.DisplayName);

                if (kp.Value != null)
                    facade.Strategy = kp.Value;
            }

            if (facade == null || !facade.IsLoaded)
                throw new RegisteredStrategyUnloadedException(extendibleStrategyModel);

            return facade.Strategy;
        }

        internal void Initialize(DBSet<TModel> dbSet)
        {
            _DBSet = dbSet;

            var regStrats = dbSet.Retrieve();

            bool populated = false;
            foreach (var def in _DefaultStrategies)
            {
                def.Key.InitializeStorageContext(dbSet);
                // Unless the connection's implementation is None, a default model whose Guid has
                // no stored row is written to the table.
                if (dbSet.ConnectionProvider.Implementation != SqlImplementation.None && 
                    !regStrats.Any(tmodel => tmodel.Guid == def.Key.Guid))
                {
                    if (def.Key.ID > 0)
                        dbSet.Create(def.Key, true);
                    else
                        dbSet.Create(def.Key);
                    populated = true;
                }
            }
            // Re-read only when something was written, so the loop below sees the new rows.
            if (populated)
                regStrats = dbSet.Retrieve();

            foreach (var ext in regStrats)
            {
                ext.InitializeStorageContext(dbSet);

                if (!_Strategies.ContainsKey(ext))
                {
                    TStrategy strat = default(TStrategy);

                    // A stored model with no default keeps a null strategy here and counts as
                    // unloaded until Register supplies one.
                    _DefaultStrategies.TryGetValue(ext, out strat);

                    _Strategies.Add(ext, new StrategyFacade() { Strategy = strat });
                }
            }
        }

        public void Register(TModel type, TStrategy strategy)
        {
            StrategyFacade exists;
            if (!_Strategies.TryGetValue(type, out exists))
            {
                // Only a new model is written to the database; replacing the strategy of a known
                // model changes memory only.
                _DBSet.Create(type);
                _Strategies.Add(type, new StrategyFacade() { Strategy = strategy });
            }
            else
                exists.Strategy = strategy;

        }

        public void RegisterDefault(TModel type, TStrategy strategy)
        {
            TStrategy defS;
            if (!(_DefaultStrategies.TryGetValue(type, out defS)))
                _DefaultStrategies.Add(type, strategy);
            else
            {
                // Remove then Add, unlike the indexer, also replaces the stored key with the new
                // model instance.
                _DefaultStrategies.Remove(type);
                _DefaultStrategies.Add(type, strategy);
            }
        }

        internal void ValidateFramework()
        {
            foreach (var entry in _Strategies)
                if (!entry.Value.IsLoaded)
                    throw new RegisteredStrategyUnloadedException(entry.Key);
        }

        private class StrategyFacade
        {
            public bool IsLoaded => Strategy != null;

            public TStrategy Strategy { get; set; }
        }
    }
}
