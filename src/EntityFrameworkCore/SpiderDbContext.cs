/*
 * Maps the three Spider entity types to tables named SpiderDbProperties.DbTablePrefix plus the
 * type name, in SpiderDbProperties.DbSchema. The module test reads a source site from
 * SpiderSourceSites.
 */
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Spider.Spider;

namespace QuaviNia.XTime.Spider.EntityFrameworkCore;

public class SpiderDbContext : DbContext
{
    public DbSet<SourceSites> SourceSites { get; set; }

    public DbSet<PreContents> PreContents { get; set; }

    public DbSet<PreContentInfos> PreContentInfos { get; set; }

    public SpiderDbContext(DbContextOptions<SpiderDbContext> options)
        : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        // Changing the prefix or schema renames the tables. EnsureCreated leaves an existing
        // database unchanged, so an old database file keeps the old tables.
        builder.Entity<SourceSites>().ToTable(SpiderDbProperties.DbTablePrefix + nameof(SourceSites), SpiderDbProperties.DbSchema);
        builder.Entity<PreContents>().ToTable(SpiderDbProperties.DbTablePrefix + nameof(PreContents), SpiderDbProperties.DbSchema);
        builder.Entity<PreContentInfos>().ToTable(SpiderDbProperties.DbTablePrefix + nameof(PreContentInfos), SpiderDbProperties.DbSchema);
    }
}
