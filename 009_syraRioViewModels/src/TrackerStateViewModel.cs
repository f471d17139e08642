/*
 * Creates the tracker model and exposes its channels and parameters for binding. Each
 * DeviceChannel in the tracker is wrapped in a DeviceChannelViewModel by a collection built from
 * the tracker's channel list and a wrapping factory. That collection backs both a sorted, grouped
 * list view and a view keyed by Cid.
 */
using System.Linq;
using System.ComponentModel;
using System.Windows.Data;
using syraRio.Tracker;
using syraRio.Utils;
using syraRio.Protocol;
using System.Windows;
using System.Resources;
using syraRio.ViewModels.Resources;

namespace syraRio.ViewModels
{
    public class TrackerStateViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        /// <summary>
        /// Nothing in this class raises the event; it only forwards subscriptions to the private
        /// backing event.
        /// </summary>
        event PropertyChangedEventHandler NotifyPropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged {
            add { NotifyPropertyChanged += value; }
            remove { NotifyPropertyChanged -= value; }
        }
        #endregion

        #region Model
        public TrackerState Tracker { get; protected set; }
        #endregion

        #region Data

        protected ObservableViewModelCollection<DeviceChannelViewModel, DeviceChannel> m_channelVMs;
        public ListCollectionView Channels { get; protected set; }
        public ShadowedKeyedObservableCollectionView<string, DeviceChannelViewModel> ChannelsByIndex { get; protected set; } 


        public ShadowedKeyedObservableCollectionView<string, StringRecord> Params { get; protected set; }
        #endregion


        #region Constructor
        public TrackerStateViewModel()
        {
            Tracker = new TrackerState();

            m_channelVMs = new ObservableViewModelCollection<DeviceChannelViewModel, DeviceChannel>(Tracker.Channels, dc => new DeviceChannelViewModel(dc));
            Channels = new ListCollectionView(m_channelVMs);
            Channels.SortDescriptions.Add(new SortDescription(nameof(DeviceChannelViewModel.Cid), ListSortDirection.Ascending));
            // Channels are sorted by Cid and grouped by CidPrefix, with each group name passed
            // through the converter so a header shows the prefix's localised description.
            Channels.GroupDescriptions.Add(new PropertyGroupDescription(nameof(DeviceChannelViewModel.CidPrefix), new CidToLocalisedDescriptionConverter()));

            // Lookup by key returns the first view-model whose Cid matches, or null; a missing key
            // gets a new view-model wrapping a fresh DeviceChannel built from that key.
            ChannelsByIndex = new ShadowedKeyedObservableCollectionView<string, DeviceChannelViewModel>(m_channelVMs, s => new DeviceChannelViewModel (new DeviceChannel (s)), (c, s) => m_channelVMs.FirstOrDefault(dcvm => dcvm.Cid == s));

            // Tracker parameters are keyed the same way as a channel's: unknown names yield a new
            // empty record, and known names return the tracker's own record.
            Params = new ShadowedKeyedObservableCollectionView<string, StringRecord>(Tracker.Params, s => new StringRecord (s, ""), (c, s) => Tracker.Params[s]);
        }
        #endregion
    }
}
