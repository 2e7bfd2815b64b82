// The start: the phone's part only. It creates the app and runs the stand-in phone on this console.
return StandIn.Device.Main(args, () => new PhotoRotator.App());
