using System;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class LayerSublayerTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SublayerReadsBackItsConfigName(bool withParent)
        {
            var sub = new DRAROVEL_LayerSublayer();
            // Without a parent, owner is the sublayer itself, so both asserts read the same
            // object.
            DRAROVEL_Layer owner = sub;
            if (withParent)
            {
                owner = new DRAROVEL_LayerSublayer();
                owner.Path = "roads.shp";
                // With a parent, the name written on the sublayer must also show up on the parent.
                sub.ParentLayer = owner;
            }
            sub.ConfigName = "roads_style.ini";
            Assert.Equal("roads_style.ini", sub.ConfigName);
            Assert.Equal("roads_style.ini", owner.ConfigName);
        }
    }
}
