#!/bin/sh
# Stand-in for the bootloader driver installer (DPInst): it says that it ran, on the console and
# in DPInst.log in the working folder, and exits.
echo "Driver installer stand-in ran: $0" | tee -a DPInst.log
