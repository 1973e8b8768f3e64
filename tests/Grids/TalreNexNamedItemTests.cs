using C1.TalreNex;
using Xunit;

namespace Tests.Grids
{
    public class TalreNexNamedItemTests
    {
        // A renamed dictionary item is no longer found under its old name, and that name can be
        // given to another item.
        [Fact]
        public void RenamedItemFreesItsOldName()
        {
            var dictionary = new Dictionary();
            var image = new DictionaryImage("a");
            dictionary.Add(image);

            image.Name = "b";
            Assert.Null(dictionary["a"]);
            dictionary.Add(new DictionaryImage("a"));
            Assert.Same(image, dictionary["b"]);
        }
    }
}
