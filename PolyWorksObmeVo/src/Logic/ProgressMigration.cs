/*
 * Carries a migration progress value and its total; MigrateAsync reports totals of 100.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Logic
{
    [ExcludeFromCodeCoverage]
    public class ProgressMigration
    {
        public int Progress { get; set; }
        public int Total { get; set; }
    }
}
