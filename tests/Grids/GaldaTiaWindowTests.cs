extern alias CybeLor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaWindowTests
    {
        // The grid and the list's combo paint their borders into the window DC; where the system
        // gives none (Mono has no GetWindowDC), the default border is drawn and nothing is raised.
        [Fact]
        public void GridAndComboShownOnAFormPaintWithoutRaising()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("pear");
            var raised = new List<Exception>();
            ThreadExceptionEventHandler collect = (o, e) => raised.Add(e.Exception);
            Application.ThreadException += collect;
            try
            {
                using (var form = new Form())
                {
                    var grid = new GaldaTia { Dock = DockStyle.Left };
                    var combo = new CybeLor::C1.Win.CybeLor.C1Combo { Dock = DockStyle.Top };
                    form.Controls.Add(grid);
                    form.Controls.Add(combo);
                    grid.DataSource = table;
                    form.Show();
                    for (int i = 0; i < 20; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                }
            }
            finally
            {
                Application.ThreadException -= collect;
            }
            Assert.Empty(raised);
        }
    }
}
