# Registers the daily 03:00 backup task, as the installer does. Run as administrator.
param([string]$Destination = (Join-Path $env:USERPROFILE "Dropbox\QuateLioPOS\Respaldos"))
$worker = Join-Path $PSScriptRoot "backup_worker.py"
$action = New-ScheduledTaskAction -Execute (Join-Path $PSScriptRoot "python.exe") -Argument "`"$worker`" --destination `"$Destination`""
Register-ScheduledTask -TaskName "QuateLio POS - Respaldo diario" -Action $action -Trigger (New-ScheduledTaskTrigger -Daily -At 03:00) -Force
