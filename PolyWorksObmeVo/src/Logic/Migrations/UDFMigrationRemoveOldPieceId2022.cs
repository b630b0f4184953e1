/*
 * Returns the formula it is given unchanged; awaiting the already completed Task.Delay(0) does not
 * yield.
 */
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Controls;
using System.Threading.Tasks;
using System;

namespace PolyWorksObmeVo.Logic.Migrations
{
    class UDFMigrationRemoveOldPieceId2022 : IUDFMigrationRemoveOldPieceId2022
    {
        public async Task<IFormula> Migrate(IFormula formula)
        {
            await Task.Delay(0);

            return formula;
        }
    }
}
