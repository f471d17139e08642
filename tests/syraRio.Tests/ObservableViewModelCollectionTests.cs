/*
 * Builds a view-model collection over a keyed channel collection. After each change to the source
 * (append, insert at the front, remove by key, AddRange, Clear), it checks that the view models
 * hold one string per channel in the source's order.
 */
using System.Linq;
using syraRio.Tracker;
using syraRio.Utils;
using Xunit;

namespace syraRio.Tests
{
    public class ObservableViewModelCollectionTests
    {
        [Fact]
        public void KeepsOneViewModelPerChannelInOrder()
        {
            var channels = new ObservableKeyedCollection<string, DeviceChannel>(c => c.Cid);
            channels.Add(new DeviceChannel("AIN1"));
            var viewModels = new ObservableViewModelCollection<string, DeviceChannel>(channels, c => "vm " + c.Cid);
            Assert.Equal(new[] { "vm AIN1" }, viewModels);

            channels.Add(new DeviceChannel("AIN2"));
            channels.Insert(0, new DeviceChannel("BAT1"));
            Assert.Equal(new[] { "vm BAT1", "vm AIN1", "vm AIN2" }, viewModels);

            // Remove takes the Cid key, not the channel object.
            channels.Remove("AIN1");
            Assert.Equal(new[] { "vm BAT1", "vm AIN2" }, viewModels);

            channels.AddRange(new[] { "CNT1", "CNT2" }.Select(cid => new DeviceChannel(cid)));
            Assert.Equal(new[] { "vm BAT1", "vm AIN2", "vm CNT1", "vm CNT2" }, viewModels);

            channels.Clear();
            Assert.Empty(viewModels);
        }
    }
}
