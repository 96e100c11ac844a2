@echo off
rem Starts the POS launcher that lies beside this file.
"%~dp0POSLauncher.exe"
