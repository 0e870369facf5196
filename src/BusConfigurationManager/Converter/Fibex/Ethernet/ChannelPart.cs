/*
 * Builds an Ethernet channel message from an imported PDU description, reusing any message on the
 * channel that already has the same identifier. When the message is new, the multiplex type
 * decides its contents. Single PDUs get plain sub-PDUs and signals. Multiplexed PDUs get a mode
 * signal plus switched or static sub-PDUs. Signals at every level are built by the same helper,
 * and a PDU seen again with another direction is merged to RxTx.
 */
using torneTec.BusNavigator.Data.Model.Bus;
using System;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.Ethernet;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
using torneTec.BusNavigator.BusConfigurationDocument.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex.Ethernet
{
  internal static class ChannelPart
  {
    internal static IEthernetMessage HandleAndGetOrCreateChannelPdu(IFxIPdu fxPdu, IEthernetChannel ethernetChannel)
    {
      // Cast throws if any bus message is not an EthernetMessage, and SingleOrDefault throws if
      // two messages share the identifier.
      var pdu = ethernetChannel.BusMessages.Cast<EthernetMessage>().SingleOrDefault(a => a.UniqueIdentifier == fxPdu.ID);

      if (pdu == null)
      {
        var multiplexType = fxPdu.MultiplexType;
        // Byte length comes from the payload bit count, and only multiplexed PDUs also carry the
        // HighLevelPDU flag.
        pdu = new EthernetMessage(fxPdu.Name, ethernetChannel)
        {
          Direction = fxPdu.Direction,
          MessageType = MessageType.Ethernet | (multiplexType == FxBusMultiplexTypeConstants.Multiplex ? MessageType.HighLevelPDU : default(MessageType)),
          UniquePath = fxPdu.UniquePath,
          UniqueIdentifier = fxPdu.ID,
          Length = (int)ConverterHelper.ConvertBitCountToByteCount(fxPdu.PayloadLength)
        };


        switch (multiplexType)
        {
          case FxBusMultiplexTypeConstants.Single:
            pdu.SubPDUs = GetSubPdus(pdu, fxPdu);
            pdu.PhysicalSignals = GetSignals(pdu, fxPdu);
            break;
          
          case FxBusMultiplexTypeConstants.Multiplex:
            var multiplexSignals = GetSignals(pdu, fxPdu);

            // A mode signal is taken only when the PDU carries exactly one signal; none leaves the
            // PDU without one, while two or more make SingleOrDefault throw.
            var modeSignal = multiplexSignals?.SingleOrDefault();
            if (modeSignal != null)
            {
              modeSignal.DecodingInfo.IsModeManager = true;
              pdu.PhysicalSignals.Add(modeSignal);
            }
            pdu.SubPDUs = GetMultiplexedSubPdus(pdu, fxPdu);
            break;
        }

        // The message joins the channel only after its sub-PDUs and signals are filled in, so a
        // later lookup by identifier returns a complete message.
        ethernetChannel.BusMessages.Add(pdu);
      }
      else if (pdu.Direction != Direction.RxTx && pdu.Direction != fxPdu.Direction)
      {
        // Example: an existing Rx message met again as Tx becomes RxTx together with all its
        // sub-PDUs; a repeat with the same direction changes nothing.
        pdu.Direction = Direction.RxTx;
        pdu.SubPDUs.ForEach(subPdu => subPdu.Direction = Direction.RxTx);
      }

      return pdu;
    }

    /// <summary>
    /// Sub-PDUs are produced only when the PDU object is also a multiplexed PDU; otherwise the
    /// returned collection is empty.
    /// </summary>
    private static IMessages GetSubPdus(IBnObject parent, IFxIPdu fxPdu)
    {
      var subPdus = new Messages(parent);
      if (fxPdu is IFxMultiplexedIPdu fxMultiplexed)
      {
        foreach (var fxSubPdu in fxMultiplexed.SubIPdus.Values)
        {
          var subPdu = new EthernetMessage(fxSubPdu.Name, parent)
          {
            Direction = fxSubPdu.Direction,
            MessageType = MessageType.Ethernet | MessageType.EthernetMultiplexed, 
            Length = (int)ConverterHelper.ConvertBitCountToByteCount(fxSubPdu.PayloadLength)
          };
          subPdu.PhysicalSignals = GetSignals(subPdu, fxSubPdu);

         subPdus.Add(subPdu);
        }
      }
      return subPdus;
    }

    private static IMessages GetMultiplexedSubPdus(IEthernetMessage parent, IFxIPdu fxpdu)
    {
      var subPdus = new Messages(parent);
      if (fxpdu is IFxMultiplexedIPdu fxMultiplexed)
      {
        foreach (var fxSubPdu in fxMultiplexed.SubIPdus.Values)
        {
          var subPdu = new EthernetMessage(fxSubPdu.Name, parent)
          {
            Direction = fxSubPdu.Direction,
            MessageType = MessageType.EthernetMultiplexed,
            UniquePath = fxpdu.UniquePath,
            Length = (int)ConverterHelper.ConvertBitCountToByteCount(fxSubPdu.PayloadLength)
          };

          // Sub-PDUs of any other multiplex type are still added, but without signals and with
          // only the EthernetMultiplexed flag.
          switch (fxSubPdu.MultiplexType)
          {
            case FxBusMultiplexTypeConstants.MultiplexSwitchedIPDU:
              subPdu.MessageType |= MessageType.MultiplexSwitchedIPDU;
              subPdu.PhysicalSignals = GetSignals(subPdu, fxSubPdu);
              subPdu.SwitchCode = (int)fxSubPdu.SwitchCode;
              foreach(var signal in subPdu.PhysicalSignals)
              {
                // The switch code is copied into each signal's ModeIndex, so a sub-PDU with switch
                // code 3 gives all its signals ModeIndex 3, replacing the default of -1.
                signal.DecodingInfo.ModeIndex = (int)fxSubPdu.SwitchCode;
              }
              break;

            case FxBusMultiplexTypeConstants.MultiplexStaticIPDU:
              subPdu.MessageType |= MessageType.Ethernet;
              subPdu.PhysicalSignals = GetSignals(subPdu, fxSubPdu);
              break;
          }
          subPdus.Add(subPdu);
        }
      }
      return subPdus;
    }

    private static IPhysicalSignals GetSignals(IBnObject parent, IFxIPdu fxpdu)
    {
      var signals = new PhysicalSignals(parent);
      foreach (var fxSignal in fxpdu.Signals.Values.Select(c => c))
      {
        // Start bit, bit length, data type and byte layout come from the source signal, while
        // scaling is fixed at factor 1 and offset 0 and no value names are set.
        var signal = new EthernetPhysicalSignal(fxSignal.Name, parent)
        {
          RxVariableInfo = null,
          TxVariableInfo = null,
          DecodingInfo =
          {
            SignalStartBit = fxSignal.StartBitPosition,
            Length = (int)fxSignal.BitLength,
            DataType = ConverterHelper.ToMmDataType(fxSignal.BaseDataType),
            ByteLayout = ConverterHelper.ToMMByteLayout(fxSignal.ByteOrder),
            MonitoringScalingInfo =
      {
        Factor = 1d,
        Offset = 0d
      },
            Unit = fxSignal.Scaling.Unit,
            IsModeManager = false,
            ModeIndex = -1,
            ValueNamePairs = null
          }
        };

        signals.Add(signal);
      }
      return signals;
    }

  }
}
