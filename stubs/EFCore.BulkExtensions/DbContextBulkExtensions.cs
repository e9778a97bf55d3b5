// Stand-in for the EFCore.BulkExtensions package, which the NuGet feed here does not serve. It holds
// only the members the data layer calls, written from those calls: each runs parameterized INSERT,
// UPDATE or DELETE commands built from the context's EF Core model, straight against the database
// and outside the change tracker, in one transaction a call.
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;

namespace EFCore.BulkExtensions;

/// <summary>
/// This stub's BulkConfig carries only SetOutputIdentity, while the package's BulkConfig has many
/// more settings, such as BatchSize and PreserveInsertOrder, which do not exist here.
/// </summary>
public class BulkConfig
{
    /// <summary>
    /// Writes the keys the database generates back into the inserted items.
    /// </summary>
    public bool SetOutputIdentity { get; set; }
}

public static class DbContextBulkExtensions
{
    public static Task BulkInsertAsync<T>(this DbContext context, IList<T> entities, Action<BulkConfig>? bulkAction = null,
        CancellationToken cancellationToken = default) where T : class
    {
        var config = new BulkConfig();
        bulkAction?.Invoke(config);

        return RunAsync(context, entities, cancellationToken, table =>
        {
            var columns = table.Properties.Where(p => !(p.IsPrimaryKey() && p.ValueGenerated == ValueGenerated.OnAdd)).ToList();
            var key = table.Key;
            return ($"INSERT INTO {table.Name} ({string.Join(", ", columns.Select(table.Column))}) " +
                    $"VALUES ({string.Join(", ", columns.Select((_, i) => "@p" + i))}) RETURNING {table.Column(key)}",
                columns,
                (entity, generatedKey) =>
                {
                    if (config.SetOutputIdentity)
                        key.PropertyInfo!.SetValue(entity, Convert.ChangeType(generatedKey, key.ClrType));
                });
        });
    }

    public static Task BulkUpdateAsync<T>(this DbContext context, IList<T> entities, CancellationToken cancellationToken = default) where T : class
    {
        return RunAsync(context, entities, cancellationToken, table =>
        {
            var columns = table.Properties.Where(p => !p.IsPrimaryKey()).Append(table.Key).ToList();
            var assignments = columns.SkipLast(1).Select((p, i) => $"{table.Column(p)} = @p{i}");
            return ($"UPDATE {table.Name} SET {string.Join(", ", assignments)} WHERE {table.Column(table.Key)} = @p{columns.Count - 1}",
                columns, null);
        });
    }

    public static Task BulkDeleteAsync<T>(this DbContext context, IList<T> entities, CancellationToken cancellationToken = default) where T : class
    {
        return RunAsync(context, entities, cancellationToken, table =>
            ($"DELETE FROM {table.Name} WHERE {table.Column(table.Key)} = @p0", new List<IProperty> { table.Key }, null));
    }

    private sealed class TableInfo
    {
        public required string Name { get; init; }
        public required IProperty Key { get; init; }
        public required List<IProperty> Properties { get; init; }
        public required Func<IProperty, string> Column { get; init; }
    }

    private static async Task RunAsync<T>(DbContext context, IList<T> entities, CancellationToken cancellationToken,
        Func<TableInfo, (string Sql, List<IProperty> Parameters, Action<T, object?>? OnRow)> build) where T : class
    {
        if (entities.Count == 0) return;

        var entityType = context.Model.FindEntityType(typeof(T))
                         ?? throw new InvalidOperationException($"{typeof(T).Name} is not an entity type of this context");
        var sqlHelper = context.GetService<ISqlGenerationHelper>();
        var storeObject = StoreObjectIdentifier.Table(entityType.GetTableName()!, entityType.GetSchema());
        // Entity types with a composite primary key make Single throw here with
        // InvalidOperationException; the package supports composite keys.
        var table = new TableInfo
        {
            Name = sqlHelper.DelimitIdentifier(storeObject.Name, storeObject.Schema),
            Key = entityType.FindPrimaryKey()!.Properties.Single(),
            // Shadow properties have no value on the item, so they are left to the database.
            Properties = entityType.GetProperties().Where(p => p.PropertyInfo != null).ToList(),
            Column = p => sqlHelper.DelimitIdentifier(p.GetColumnName(storeObject)!),
        };
        var (sql, parameters, onRow) = build(table);

        var connection = context.Database.GetDbConnection();
        var isOpenedHere = connection.State != System.Data.ConnectionState.Open;
        if (isOpenedHere) await connection.OpenAsync(cancellationToken);
        try
        {
            var outerTransaction = context.Database.CurrentTransaction?.GetDbTransaction();
            await using var ownTransaction = outerTransaction == null ? await connection.BeginTransactionAsync(cancellationToken) : null;
            // Each item gets its own parameterized command, run one after another inside the one
            // transaction; the package instead uses SqlBulkCopy on SQL Server.
            foreach (var entity in entities)
            {
                await using var command = connection.CreateCommand();
                command.Transaction = outerTransaction ?? ownTransaction;
                command.CommandText = sql;
                for (var i = 0; i < parameters.Count; i++)
                {
                    var property = parameters[i];
                    command.Parameters.Add(property.GetRelationalTypeMapping()
                        .CreateParameter(command, "@p" + i, property.GetGetter().GetClrValue(entity), property.IsNullable));
                }

                var result = await command.ExecuteScalarAsync(cancellationToken);
                onRow?.Invoke(entity, result);
            }

            if (ownTransaction != null) await ownTransaction.CommitAsync(cancellationToken);
        }
        finally
        {
            if (isOpenedHere) await connection.CloseAsync();
        }
    }
}
