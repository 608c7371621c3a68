// Scripts the site's pages call.
